/*
 * Shows a modal confirmation asking the user to log in again and, if they agree, logs out. The
 * result tells the caller whether a logout actually happened.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Services.Dialogs
{
    /// <summary>
    /// Asks the user to log in again; when they agree, logs out so that they can.
    /// </summary>
    [Export(typeof(IAskUserForReloginService))]
    public class AskUserForReloginService : IAskUserForReloginService
    {
        private readonly IDialogService _dialogService;
        private readonly ILogoutService _logoutService;

        public AskUserForReloginService(IDialogService dialogService, ILogoutService logoutService)
        {
            _dialogService = dialogService;
            _logoutService = logoutService;
        }

        public async Task<ReloginDialogResult> ShowDialogAndLogOutIfNeededAsync(IPublicCancellationToken cancellationToken)
        {
            var result = await _dialogService.ShowModalConfirmationAsync(MobileStrings.Error, MobileStrings.ErrorReloginContactBroker,
                MobileStrings.LogInAgainButton, MobileStrings.Cancel);
            // The result is Declined when the token was cancelled during the dialog, when the
            // dialog closed without an answer, or when the user pressed Cancel. The token is
            // checked only after the dialog has ended.
            if (cancellationToken.IsCanceled || !result.IsSuccess || !result.Value)
            {
                return ReloginDialogResult.Declined;
            }

            // A failed logout also gives Declined; the failure dialog is left to the logout
            // service.
            return await _logoutService.LogoutWithDialogOnFailureAsync() ? ReloginDialogResult.LoggedOut : ReloginDialogResult.Declined;
        }
    }
}
