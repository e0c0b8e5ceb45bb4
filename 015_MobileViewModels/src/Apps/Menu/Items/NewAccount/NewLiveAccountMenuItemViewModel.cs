/*
 * Adds a menu entry for opening a live account, mirroring the demo entry but driven by the live
 * account page service. It is visible only in a build that is neither prop-trading nor
 * cross-broker, and only while the service is ready and allows live account creation. The
 * IsReadyChanged event refreshes the cached visibility and then raises the IsVisible notification.
 * A calculated field supplies an external-browser icon when the account tab opens a web page.
 * Tapping asks the service to show the page.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items.NewAccount
{
    [Export(InstanceKind.FixedPerScope, typeof(INewLiveAccountMenuItemViewModel))]
    public sealed class NewLiveAccountMenuItemViewModel : MenuItemViewModelBase
        , INewLiveAccountMenuItemViewModel
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICalculatedField<bool> _isVisible;
        private readonly ICalculatedField<MenuAdditionalIconType?> _menuAdditionalIconType;
        private readonly IOpenLiveAccountPageService _openLiveAccountPageService;

        public NewLiveAccountMenuItemViewModel(ICurrentCultureService currentCultureService
            , IOpenLiveAccountPageService openLiveAccountPageService
            , IMobileRelayCommandFactory mobileRelayCommandFactory
            , IBuildConfiguration buildConfiguration
        ) : base(currentCultureService)
        {
            _openLiveAccountPageService = openLiveAccountPageService;
            _buildConfiguration = buildConfiguration;
            _isVisible = CalculatedFields.CreateCalculatedField(this,
                nameof(IsVisible),
                CalculateIsVisible
            );

            Command = mobileRelayCommandFactory
                .Create(Execute);

            // The icon is null when the account tab stays in the app, and OpenInExternalBrowser
            // when it opens a web page.
            _menuAdditionalIconType = CalculatedFields.CreateCalculatedField<MenuAdditionalIconType?>(
                this,
                nameof(MenuAdditionalIconType),
                () =>
                {
                    if (!_openLiveAccountPageService.CreateAccountTabOpensWebPage)
                    {
                        return null;
                    }

                    return ViewModels.Services.Navigation.MenuAdditionalIconType.OpenInExternalBrowser;
                }
            );

            _openLiveAccountPageService.IsReadyChanged += OnOpenLiveAccountPageServiceReadyChanged;
        }

        public override bool IsVisible => _isVisible.Value;
        public override string Title => MobileStrings.ManageAccountsView_NewLiveAccount;
        public override MenuIconType? MenuIconType => ViewModels.Services.Navigation.MenuIconType.NewLiveAccount;

        public override MenuAdditionalIconType? MenuAdditionalIconType => _menuAdditionalIconType.Value;

        private void OnOpenLiveAccountPageServiceReadyChanged()
        {
            // The cached value is recomputed before the notification, so anything reacting to
            // IsVisible sees the current result.
            _isVisible.Refresh();
            RaiseIsVisibleChanged();
        }

        private bool CalculateIsVisible()
        {
            // The build checks come first and return early, so the service is consulted only for a
            // plain single-broker build.
            if (_buildConfiguration.IsPropTradingBroker)
            {
                return false;
            }

            if (_buildConfiguration.CrossBrokerType != CrossBrokerType.No)
            {
                return false;
            }

            // Both must be true. A service that is ready but does not allow live account creation
            // still hides the entry.
            return _openLiveAccountPageService.IsReady &&
                   _openLiveAccountPageService.IsLiveAccountCreationAllowed;
        }

        private void Execute()
        {
            _openLiveAccountPageService.ShowOpenLiveAccountPage();
        }

        protected override void HandleCurrentCultureChanged()
        {
        }

        public override void Dispose()
        {
            // Unsubscribes from IsReadyChanged before disposing the command, so no refresh arrives
            // after teardown.
            _openLiveAccountPageService.IsReadyChanged -= OnOpenLiveAccountPageServiceReadyChanged;
            Command.Dispose();

            base.Dispose();
        }
    }
}
