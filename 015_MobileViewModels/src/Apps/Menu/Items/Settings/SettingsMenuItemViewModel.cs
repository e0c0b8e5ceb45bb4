/*
 * Always-visible settings menu item that navigates to the settings screen and exposes two extra
 * bindable values. The first is the current culture name, refreshed when the culture changes. The
 * second is a red-circle flag that mirrors whether a new application version is available. The
 * flag stays current because its Refresh is subscribed to the version value source's invalidation,
 * and that subscription is removed on Dispose.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.Domain.Application.ApplicationVersion;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Settings;

namespace Mobile.ViewModels.Apps.Menu.Items.Settings
{
    [Export(InstanceKind.Regular, typeof(ISettingsMenuItemViewModel))]
    public sealed class SettingsMenuItemViewModel : MenuItemViewModelBase, ISettingsMenuItemViewModel
    {
        private readonly ICalculatedField<string> _cultureNameField;
        private readonly IIsNewVersionAvailableValueSource _isNewVersionAvailableValueSource;
        private readonly INavigationService _navigationService;
        private readonly ICalculatedField<bool> _showRedCircle;

        public SettingsMenuItemViewModel(
            INavigationService navigationService,
            IMobileRelayCommandFactory commandFactory,
            ICurrentCultureService currentCultureService,
            IIsNewVersionAvailableValueSource isNewVersionAvailableValueSource)
            : base(currentCultureService)
        {
            ThreadAssert.IsMain();

            _navigationService = navigationService;
            _isNewVersionAvailableValueSource = isNewVersionAvailableValueSource;

            // The culture name is a calculated field over the culture service, so it changes only
            // when HandleCurrentCultureChanged refreshes it.
            _cultureNameField = this.CreateCalculatedField(nameof(CultureName), currentCultureService.GetCurrentCultureName);
            _showRedCircle = this.CreateCalculatedField(nameof(ShowRedCircle), () => _isNewVersionAvailableValueSource.Value);

            Command = commandFactory.Create(Execute, showProgress: true);

            // Dispose unsubscribes the same Refresh method group from the same field instance, so
            // that removal matches this handler.
            _isNewVersionAvailableValueSource.Invalidated += _showRedCircle.Refresh;
        }

        public string CultureName => _cultureNameField.Value;
        public bool ShowRedCircle => _showRedCircle.Value;

        public override bool IsVisible => true;

        /// <summary>
        /// Title is not a calculated field; it reads the localized string on each access, and
        /// HandleCurrentCultureChanged refreshes only the culture name.
        /// </summary>
        public override string Title => MobileStrings.Settings;

        public override MenuIconType? MenuIconType => Services.Navigation.MenuIconType.Settings;

        private void Execute() => _navigationService.Push(typeof(SettingsViewModel));

        protected override void HandleCurrentCultureChanged() => _cultureNameField.Refresh();

        public override void Dispose()
        {
            _isNewVersionAvailableValueSource.Invalidated -= _showRedCircle.Refresh;

            Command?.Dispose();

            base.Dispose();
        }
    }
}
