/*
 * Dialog view model that offers to open a live or demo account creation page, or to log out
 * through the ChangeCTraderId command. Callers learn the outcome from ResultTask, which completes
 * once with UrlOpened, InternalBrowserOpened or CtidChanged, or is cancelled by Dispose. Both URLs
 * come from IUrlForFirstAccountProvider. The build configuration decides whether they open in an
 * in-app browser page or in an external browser. On the in-app path, the service that shows the
 * create-account page has its navigation-event handling paused while this dialog closes and the
 * browser page opens.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application;
using Mobile.Domain.Connection.Managers;
using Mobile.Domain.Persistence;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Dialogs.CreateAccount;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog
{
    [Export(InstanceKind.Transient, typeof(ICreateFirstAccountInBrowserDialogViewModel))]
    public class CreateFirstAccountInBrowserDialogViewModel : DialogViewModelBase, ICreateFirstAccountInBrowserDialogViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CreateFirstAccountInBrowserDialogViewModel));
        private readonly IBrowserService _browserService;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ILogoutService _logoutService;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Completes at most once. The first TrySetResult, or the TrySetCanceled in Dispose, wins
        /// and later calls are ignored, so awaiting callers see a single outcome.
        /// </summary>
        private readonly TaskCompletionSource<CreateFirstAccountInBrowserDialogResult> _resultCompletionSource;
        private readonly IShowCreateAccountPageIfNoTradingAccountsService _showCreateAccountPageIfNoTradingAccountsService;
        private readonly IUrlForFirstAccountProvider _urlForFirstAccountProvider;

        public CreateFirstAccountInBrowserDialogViewModel(
            IBrowserService browserService,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            ILogoutService logoutService,
            IUrlForFirstAccountProvider urlForFirstAccountProvider,
            IBuildConfiguration buildConfiguration,
            INavigationService navigationService,
            IShowCreateAccountPageIfNoTradingAccountsService
                showCreateAccountPageIfNoTradingAccountsService
            )
        {
            _browserService = browserService;
            _logoutService = logoutService;
            _urlForFirstAccountProvider = urlForFirstAccountProvider;
            _buildConfiguration = buildConfiguration;
            _navigationService = navigationService;
            _showCreateAccountPageIfNoTradingAccountsService = showCreateAccountPageIfNoTradingAccountsService;

            _resultCompletionSource = new TaskCompletionSource<CreateFirstAccountInBrowserDialogResult>();

            OpenLiveAccountCommand =
                mobileRelayCommandFactory.Create(
                    OpenOpenLiveAccountInExternalBrowser);
            OpenDemoAccountCommand =
                mobileRelayCommandFactory.Create(
                    OpenOpenDemoAccountInExternalBrowser);
            ChangeCTraderIdCommand =
                mobileRelayCommandFactory.Create(
                    ChangeCTraderId);
        }

        public override string AnalyticScreenId => "CreateFirstAccount";

        public IMobileCommand OpenLiveAccountCommand { get; }

        public IMobileCommand OpenDemoAccountCommand { get; }

        public IMobileCommand ChangeCTraderIdCommand { get; }

        public override string Title => MobileStrings.ManageAccountsView_NewTradingAccount;

        public string Content => MobileStrings.ToUsecTraderOpenTradingAccount;
        public bool IsPropTradingBroker => _buildConfiguration.IsPropTradingBroker;

        public Task<CreateFirstAccountInBrowserDialogResult> ResultTask => _resultCompletionSource.Task;


        /// <summary>
        /// Sets CtidChanged before starting logout. The logout task is not awaited, so the result
        /// does not depend on whether logout succeeds, and this method does not close the dialog.
        /// </summary>
        private void ChangeCTraderId()
        {
            _resultCompletionSource.TrySetResult(CreateFirstAccountInBrowserDialogResult.CtidChanged);
            _logoutService.LogoutWithDialogOnFailureAsync();
        }

        private void OpenOpenLiveAccountInExternalBrowser()
        {
            var url =
                _urlForFirstAccountProvider.CreateFirstLiveAccountUrl;

            // The provider leaves the URL null until it is ready. In that case the dialog stays
            // open and ResultTask stays pending.
            if (url is null)
            {
                _logger.Warn("Url for first live account is null");
                return;
            }

            _logger.Info("OpenOpenLiveAccountInExternalBrowser", url);

            // InnerPage opens the URL in an in-app browser page, and any other setting opens the
            // system browser.
            if (_buildConfiguration.LiveAccountCreationBrowserBehavior ==
                AccountCreationBrowserBehavior.InnerPage)
            {
                // Paused around the dialog close and the browser open, and resumed right after
                // OpenBrowser returns, so that service does not handle the navigations made in
                // between.
                _showCreateAccountPageIfNoTradingAccountsService.StopRespondingToNavigationEvents();

                // Set before the dialog is closed, as on the external path, since Dispose would cancel ResultTask.
                _resultCompletionSource.TrySetResult(CreateFirstAccountInBrowserDialogResult
                    .InternalBrowserOpened);
                _navigationService.TryDisposeAndClose(this);

                _logger.Info("Closed dialog on Inner Page on Live account creation");

                _browserService.OpenBrowser(
                    url,
                    MobileStrings.CreateAccount
                );
                _showCreateAccountPageIfNoTradingAccountsService.StartRespondingToNavigationEvents();
            }
            else
            {
                _logger.Info("Closed dialog on Live account creation");

                // Opens the browser before setting UrlOpened. The result is still set before
                // TryDisposeAndClose, so Dispose cannot turn it into a cancellation.
                _browserService.OpenExternalBrowser(url);
                _resultCompletionSource.TrySetResult(CreateFirstAccountInBrowserDialogResult
                    .UrlOpened);
                _navigationService.TryDisposeAndClose(this);
            }
        }

        /// <summary>
        /// Same flow as the live method, using the demo URL and without the info log of the URL.
        /// </summary>
        private void OpenOpenDemoAccountInExternalBrowser()
        {
            var url =
                _urlForFirstAccountProvider.CreateFirstDemoAccountUrl;

            if (url is null)
            {
                _logger.Warn("Url for first demo account is null");
                return;
            }

            // The demo path is chosen by the same LiveAccountCreationBrowserBehavior setting as
            // the live path.
            if (_buildConfiguration.LiveAccountCreationBrowserBehavior ==
                AccountCreationBrowserBehavior.InnerPage)
            {
                _showCreateAccountPageIfNoTradingAccountsService.StopRespondingToNavigationEvents();

                // As on the live path, set before closing, because Dispose would otherwise cancel
                // ResultTask.
                _resultCompletionSource.TrySetResult(CreateFirstAccountInBrowserDialogResult
                    .InternalBrowserOpened);
                _navigationService.TryDisposeAndClose(this);

                _logger.Info("Closed dialog on Inner Page on Demo account creation");

                _browserService.OpenBrowser(
                    url,
                    MobileStrings.CreateAccount
                );
                _showCreateAccountPageIfNoTradingAccountsService.StartRespondingToNavigationEvents();
            }
            else
            {
                _logger.Info("Closed dialog on Demo account creation");

                _browserService.OpenExternalBrowser(url);
                _resultCompletionSource.TrySetResult(CreateFirstAccountInBrowserDialogResult
                    .UrlOpened);
                _navigationService.TryDisposeAndClose(this);
            }
        }

        /// <summary>
        /// Cancels ResultTask only if no command completed it first, for example when the dialog is
        /// dismissed some other way. After a result has been set, this call has no effect.
        /// </summary>
        public override void Dispose()
        {
            _resultCompletionSource.TrySetCanceled();

            ChangeCTraderIdCommand.Dispose();
            OpenDemoAccountCommand.Dispose();
            OpenLiveAccountCommand.Dispose();

            base.Dispose();
        }
    }
}
