/*
 * Handles a failed automatic account creation in three steps: it starts a logout on the main
 * connection, shows the login screen, and then shows one of two error dialogs. The dialog depends
 * on the ConnectionFailedResult in the result. DepositCurrencyIsInvalid gets its own
 * account-creation message, and every other value gets the generic "service not available"
 * message.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Managers.CidStateMachine;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Infrastructure.Account
{
    /// <summary>
    /// Reacts to a failed automatic account creation by logging out, returning to the login screen
    /// and showing an error. Does nothing at all for the Elronex broker build.
    /// </summary>
    [Export(typeof(IAutoCreateAccountErrorHandleStrategyService))]
    public class AutoCreateAccountErrorHandleStrategyService : IAutoCreateAccountErrorHandleStrategyService
    {
        private readonly ICIdMainConnectionManager _cIdMainConnectionManager;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Read once in the constructor, so the skip decision is fixed for the lifetime of this
        /// instance.
        /// </summary>
        private readonly bool _isElronexBroker;
        private readonly ILoginScreenService _loginScreenService;

        public AutoCreateAccountErrorHandleStrategyService(IDialogService dialogService,
            ICIdMainConnectionManager cIdMainConnectionManager,
            ILoginScreenService loginScreenService,
            IBuildConfiguration elronexBuildConfiguration)
        {
            _dialogService = dialogService;
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _loginScreenService = loginScreenService;
            _isElronexBroker = elronexBuildConfiguration.IsElronexBroker;
        }

        public void Handle(AuthenticationActionResult result)
        {
            // Nothing runs for this build, not even the logout or the login screen, so the
            // caller's state is left exactly as it was.
            if (_isElronexBroker)
            {
                return;
            }

            LogOut();

            _loginScreenService.ShowLogInScreen();

            // Any failure reason other than an invalid deposit currency, including a default or
            // unset value, falls through to the generic message.
            if (result.ConnectionFailedResult != ConnectionFailedResult.DepositCurrencyIsInvalid)
            {
                ShowCommonErrorMessage();
                return;
            }

            ShowDepositCurrencyInvalidErrorMessage();
        }

        private async void LogOut()
        {
            await _cIdMainConnectionManager.LogOut();
        }

        private void ShowCommonErrorMessage()
        {
            _dialogService.ShowMessageBoxAsync(MobileStrings.Error, MobileStrings.ServiceIsNotAvailableAtThisMomentPleaseTryAgainLater, MobileStrings.OK);
        }

        private void ShowDepositCurrencyInvalidErrorMessage()
        {
            // The title uses the exclamation-point variant of the error string, unlike the generic
            // dialog.
            _dialogService.ShowMessageBoxAsync(MobileStrings.Error_WithExclamationPoint, MobileStrings.CouldNotCreateAccountErrorCode2, MobileStrings.OK);
        }
    }
}
