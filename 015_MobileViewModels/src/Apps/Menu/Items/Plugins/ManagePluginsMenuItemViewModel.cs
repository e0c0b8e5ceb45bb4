/*
 * Menu item that pushes the manage-plugins screen onto the navigation stack. It is shown only when
 * build configuration enables webview plugins, and its localized title is refreshed when the
 * culture changes.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Plugins.ManagePlugins;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items.Plugins
{
    [Export(InstanceKind.Regular, typeof(IManagePluginsMenuItemViewModel))]
    public sealed class ManagePluginsMenuItemViewModel : MenuItemViewModelBase, IManagePluginsMenuItemViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly ICalculatedField<string> _title;

        public ManagePluginsMenuItemViewModel(
            INavigationService navigationService,
            IMobileRelayCommandFactory commandFactory,
            IBuildConfiguration buildConfiguration,
            ICurrentCultureService currentCultureService)
            : base(currentCultureService)
        {
            // The constructor asserts that it runs on the main thread before creating the
            // calculated field and the command.
            ThreadAssert.IsMain();

            _navigationService = navigationService;

            // Execute is wrapped in a relay command created with showProgress set to true, so the
            // factory's progress behaviour applies while navigating.
            Command = commandFactory.Create(Execute, showProgress: true);
            // Visibility is taken once from build configuration; later configuration changes don't
            // update it.
            IsVisible = buildConfiguration.ShowWebviewPlugins;
            // The lambda re-reads the localized string on every Refresh, so the title follows the
            // current culture.
            _title = this.CreateCalculatedField(nameof(Title), () => MobileStrings.ManagePluginsMenu);
        }

        public override bool IsVisible { get; }

        public override string Title => _title.Value;

        public override MenuIconType? MenuIconType => Services.Navigation.MenuIconType.ManagePlugins;

        protected override void HandleCurrentCultureChanged() => _title.Refresh();

        private void Execute() => _navigationService.Push(typeof(IManagePluginsViewModel));

        public override void Dispose()
        {
            Command?.Dispose();

            base.Dispose();
        }
    }
}
