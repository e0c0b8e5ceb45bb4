/*
 * Adds a menu entry for opening a demo account. The entry is shown only when the build is neither
 * prop-trading nor cross-broker and the demo account page service is ready and allows creation.
 * Visibility is a calculated field, and each time the service raises IsReadyChanged the field is
 * refreshed and the IsVisible notification is raised. A second calculated field adds an
 * external-browser icon when the account tab opens a web page. Tapping hands off to the service to
 * show the page.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items.NewAccount
{
    [Export(InstanceKind.FixedPerScope, typeof(INewDemoAccountMenuItemViewModel))]
    public sealed class NewDemoAccountMenuItemViewModel : MenuItemViewModelBase
        , INewDemoAccountMenuItemViewModel
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICalculatedField<bool> _isVisible;
        private readonly ICalculatedField<MenuAdditionalIconType?> _menuAdditionalIconType;
        private readonly IOpenDemoAccountPageService _openDemoAccountPageService;

        public NewDemoAccountMenuItemViewModel(ICurrentCultureService currentCultureService
            , IOpenDemoAccountPageService openDemoAccountPageService
            , IMobileRelayCommandFactory mobileRelayCommandFactory
            , IBuildConfiguration buildConfiguration
        ) : base(currentCultureService)
        {
            _openDemoAccountPageService = openDemoAccountPageService;
            _buildConfiguration = buildConfiguration;
            _isVisible = CalculatedFields.CreateCalculatedField(this, 
                nameof(IsVisible),
                CalculateIsVisible
            );

            Command = mobileRelayCommandFactory
                .Create(Execute);

            // This field yields null when the account tab does not open a web page, so no extra
            // icon is shown. Otherwise it yields OpenInExternalBrowser.
            _menuAdditionalIconType = CalculatedFields.CreateCalculatedField<MenuAdditionalIconType?>(
                this,
                nameof(MenuAdditionalIconType),
                () =>
                {
                    if (!_openDemoAccountPageService.CreateAccountTabOpensWebPage)
                    {
                        return null;
                    }

                    return ViewModels.Services.Navigation.MenuAdditionalIconType.OpenInExternalBrowser;
                }
            );

            _openDemoAccountPageService.IsReadyChanged += OnOpenDemoAccountPageServiceReadyChanged;
        }

        public override bool IsVisible => _isVisible.Value;
        public override string Title => MobileStrings.ManageAccountsView_NewDemoAccount;
        public override MenuIconType? MenuIconType => ViewModels.Services.Navigation.MenuIconType.NewDemoAccount;
        public override MenuAdditionalIconType? MenuAdditionalIconType => _menuAdditionalIconType.Value;

        private void OnOpenDemoAccountPageServiceReadyChanged()
        {
            // The refresh comes first so that listeners reacting to the notification read the
            // recomputed IsVisible, not the stale cached value.
            _isVisible.Refresh();
            RaiseIsVisibleChanged();
        }

        private bool CalculateIsVisible()
        {
            // A prop-trading build hides this entry whatever the service state.
            if (_buildConfiguration.IsPropTradingBroker)
            {
                return false;
            }

            // The property pattern also fails on a null service. For example, a service that is
            // ready and allows creation still hides the entry when CrossBrokerType is not No.
            return _openDemoAccountPageService is {IsReady: true} &&
                   _openDemoAccountPageService.IsDemoAccountCreationAllowed &&
                   _buildConfiguration.CrossBrokerType == CrossBrokerType.No;
        }

        private void Execute()
        {
            _openDemoAccountPageService.ShowOpenDemoAccountPage();
        }

        protected override void HandleCurrentCultureChanged()
        {
        }

        public override void Dispose()
        {
            // Detaches from the service, which would otherwise keep calling back into this
            // instance, and then disposes the command.
            _openDemoAccountPageService.IsReadyChanged -= OnOpenDemoAccountPageServiceReadyChanged;
            Command.Dispose();

            base.Dispose();
        }
    }
}
