/*
 * Adds a menu entry whose visibility follows the leverage change request availability source.
 * Tapping it closes the main menu and asks the leverage service to open chat and send a leverage
 * change message. Visibility is cached in a calculated field: an Invalidated event from the
 * availability source refreshes the field, and the field's Changed event raises the base IsVisible
 * notification. The title is a second calculated field, refreshed on culture change. Dispose
 * detaches both handlers before disposing the command.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Leverage;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items.LeverageChangeRequest
{
    [Export(InstanceKind.FixedPerScope, typeof(ILeverageChangeRequestMenuItemViewModel))]
    public class LeverageChangeRequestMenuItemViewModel : MenuItemViewModelBase, ILeverageChangeRequestMenuItemViewModel
    {
        private readonly ICalculatedField<bool> _isVisibleField;

        private readonly ILeverageChangeRequestAvailabilityValueSource _leverageChangeRequestAvailabilityValueSource;
        private readonly ILeverageChangeRequestService _leverageChangeRequestService;
        private readonly IMainMenuVisibilityService _menuVisibilityService;
        private readonly ICalculatedField<string> _title;

        public LeverageChangeRequestMenuItemViewModel(INavigationCommandFactory navigationCommandFactory,
            ILeverageChangeRequestAvailabilityValueSource leverageChangeRequestAvailabilityValueSource,
            ILeverageChangeRequestService leverageChangeRequestService,
            IMainMenuVisibilityService menuVisibilityService,
            ICurrentCultureService currentCultureService
        )
            : base(currentCultureService)
        {
            ThreadAssert.IsMain();
            
            _leverageChangeRequestAvailabilityValueSource = leverageChangeRequestAvailabilityValueSource;
            _leverageChangeRequestService = leverageChangeRequestService;
            _menuVisibilityService = menuVisibilityService;
            // The command comes from the navigation command factory and wraps the async Execute.
            Command = navigationCommandFactory.Create(Execute);
            // Visibility is just the availability source's value. It is recomputed only when that
            // source invalidates, not on every read.
            _isVisibleField = CalculatedFields.CreateCalculatedField(this, 
                nameof(IsVisible),
                CalculateVisibility
            );
            // The title is cached in a field so that a culture change can recompute the localized
            // string through Refresh.
            _title = CalculatedFields.CreateCalculatedField(this, 
                nameof(Title),
                () => MobileStrings.LeverageChangeRequest
            );

            // Field changes are relayed to the base class's IsVisible notification. The
            // invalidation handler then only needs to refresh the field.
            _isVisibleField.Changed += RaiseIsVisibleFieldChanged;
            _leverageChangeRequestAvailabilityValueSource.Invalidated +=
                OnLeverageChangeRequestAvailabilityValueSourceInvalidated;
        }

        public override bool IsVisible => _isVisibleField.Value;
        public override string Title => _title.Value;
        public override MenuIconType? MenuIconType => ViewModels.Services.Navigation.MenuIconType.ChangeLeverage;

        private void OnLeverageChangeRequestAvailabilityValueSourceInvalidated()
        {
            _isVisibleField.Refresh();
        }

        private void RaiseIsVisibleFieldChanged()
        {
            RaiseIsVisibleChanged();
        }

        protected override void HandleCurrentCultureChanged()
        {
            _title.Refresh();
        }

        private bool CalculateVisibility()
        {
            return _leverageChangeRequestAvailabilityValueSource.Value;
        }

        /// <summary>
        /// The menu is closed before the chat request starts. The request runs without a
        /// cancellation token, and nothing awaits Execute itself, so the command returns at the
        /// first await that yields.
        /// </summary>
        private async void Execute()
        {
            _menuVisibilityService.IsOpened = false;
            
            await _leverageChangeRequestService.OpenChatAndSendChangeLeverageMessageAsync(PublicCancellationToken.None);
        }

        public override void Dispose()
        {
            // Removes both subscriptions made in the constructor, so the application-singleton
            // availability source no longer holds this per-scope instance.
            _isVisibleField.Changed -= RaiseIsVisibleFieldChanged;
            _leverageChangeRequestAvailabilityValueSource.Invalidated -=
                OnLeverageChangeRequestAvailabilityValueSourceInvalidated;
            
            Command?.Dispose();

            base.Dispose();
        }
    }
}
