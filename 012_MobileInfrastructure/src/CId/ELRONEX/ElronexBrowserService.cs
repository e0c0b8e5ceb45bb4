/*
 * Opens the broker's web pages (account creation, a personal area and quick deposit) in the
 * external browser, attaching a one-time token from the token service. Account creation still
 * works when the token service is not ready: the page opens without a token. The two other pages
 * need a token, so in that case they show a connection-error dialog instead. A failed token
 * request shows an error dialog and opens nothing. URLs come from IElronexUrlsProvider, whose
 * create-account method picks a token or tokenless template depending on whether the token has
 * characters.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.ELRONEX;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    [Export(typeof(IElronexBrowserService))]
    public sealed class ElronexBrowserService : IElronexBrowserService
    {
        private readonly IBrowserService _browserService;
        private readonly IDialogService _dialogService;
        private readonly IElronexUrlsProvider _elronexUrlsProvider;
        private readonly IElronexOneTimeTokenService _oneTimeTokenService;

        public ElronexBrowserService(
            IBrowserService browserService,
            IElronexUrlsProvider elronexUrlsProvider,
            IElronexOneTimeTokenService oneTimeTokenService,
            IDialogService dialogService)
        {
            _browserService = browserService;
            _elronexUrlsProvider = elronexUrlsProvider;
            _oneTimeTokenService = oneTimeTokenService;
            _dialogService = dialogService;
        }

        public async Task ShowCreateAccountPage(EnvironmentType environmentType)
        {
            if (_oneTimeTokenService.IsReady)
            {
                // The request uses PublicCancellationToken.None, so it cannot be cancelled from
                // here.
                GetTokenResult result = await _oneTimeTokenService.RequestToken(PublicCancellationToken.None);
                if (result.Succeed)
                {
                    await OpenCreateAccountPageInBrowser(environmentType, result.Token);
                }
                else
                {
                    ShowErrorFromResult(result);
                }
            }
            else
            {
                // Opens the create-account page with no token; the URL provider chooses the
                // template based on whether the token has characters.
                await OpenCreateAccountPageInBrowser(environmentType, oneTimeToken: null);
            }
        }

        public Task ShowMyElronexPage()
        {
            return ShowPageWithToken(_elronexUrlsProvider.GetMyELRONEXUrl);
        }

        public Task ShowQuickDepositPage()
        {
            return ShowPageWithToken(_elronexUrlsProvider.GetQuickDepositUrl);
        }

        /// <summary>
        /// UnknownError, which the token service returns for a broker-offline response, gets a
        /// fixed technical-error message; any other error shows its own description, or empty text
        /// when the error is null. The dialog task is not awaited, so callers finish without
        /// waiting for the user to close it.
        /// </summary>
        private void ShowErrorFromResult(GetTokenResult result)
        {
            if (result.Error is UnknownError)
            {
                _dialogService.ShowMessageBoxAsync(
                    MobileStrings.TechnicalError,
                    MobileStrings.TechnicalErrorCode4Description,
                    MobileStrings.OK);
            }
            else
            {
                _dialogService.ShowMessageBoxAsync(
                    MobileStrings.Error,
                    result.Error?.Description ?? string.Empty,
                    MobileStrings.OK);
            }
        }

        /// <summary>
        /// urlFactory turns the token into the final URL; the page opens only when the token
        /// request succeeds.
        /// </summary>
        private async Task ShowPageWithToken(System.Func<string, string> urlFactory)
        {
            if (_oneTimeTokenService.IsNotReady())
            {
                await ShowNoInternetError();

                return;
            }

            GetTokenResult result = await _oneTimeTokenService.RequestToken(PublicCancellationToken.None);
            if (result.Succeed)
            {
                string url = urlFactory(result.Token);
                await _browserService.OpenExternalBrowser(url);
            }
            else
            {
                ShowErrorFromResult(result);
            }
        }

        private Task ShowNoInternetError()
        {
            return _dialogService.ShowMessageBoxAsync(
                MobileStrings.Error,
                MobileStrings.PleaseCheckYourInternetConnectionAndTryAgain,
                MobileStrings.OK);
        }

        private async Task OpenCreateAccountPageInBrowser(EnvironmentType environmentType, string? oneTimeToken)
        {
            string url = _elronexUrlsProvider.GetCreateAccountUrl(environmentType, oneTimeToken);
            await _browserService.OpenExternalBrowser(url);
        }
    }
}
