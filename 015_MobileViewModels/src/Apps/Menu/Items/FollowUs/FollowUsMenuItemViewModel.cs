/*
 * Adds a menu entry that is always visible and pushes the follow-us page when tapped. It also
 * exposes the current culture name through a calculated field bound to the CultureName property.
 * When the culture changes, HandleCurrentCultureChanged refreshes that field so anything reading
 * CultureName gets the new value.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.FollowUs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items.FollowUs
{
    [Export(InstanceKind.FixedPerScope, typeof(IFollowUsMenuItemViewModel))]
    public class FollowUsMenuItemViewModel : MenuItemViewModelBase, IFollowUsMenuItemViewModel
    {
        private readonly ICalculatedField<string> _cultureNameField;
        private readonly INavigationService _navigationService;

        public FollowUsMenuItemViewModel(INavigationService navigationService,
            IMobileRelayCommandFactory commandFactory,
            ICurrentCultureService currentCultureService
        )
            : base(currentCultureService)
        {
            ThreadAssert.IsMain();
            
            _navigationService = navigationService;
            // The field caches the result of GetCurrentCultureName under the CultureName property
            // name. Until Refresh is called, it keeps the value it last computed.
            _cultureNameField = CalculatedFields.CreateCalculatedField(this,
                nameof(CultureName),
                currentCultureService.GetCurrentCultureName
            );

            Command = commandFactory.Create(Execute);
        }

        public string CultureName => _cultureNameField.Value;
        public override bool IsVisible => true;
        /// <summary>
        /// The title is read straight from the localized strings, so the culture hook only has to
        /// refresh CultureName.
        /// </summary>
        public override string Title => MobileStrings.FollowUs;
        public override MenuIconType? MenuIconType => ViewModels.Services.Navigation.MenuIconType.FollowUs;

        private void Execute()
        {
            _navigationService.Push<IFollowUsViewModel>();
        }

        protected override void HandleCurrentCultureChanged()
        {
            _cultureNameField.Refresh();
        }

        public override void Dispose()
        {
            Command?.Dispose();
            
            base.Dispose();
        }
    }
}
