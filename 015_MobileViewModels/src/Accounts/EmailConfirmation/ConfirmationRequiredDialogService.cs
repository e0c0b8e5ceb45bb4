/*
 * Shows a Yes/No "confirmation required" dialog whose body text usually includes the logged-in
 * user's email, and sends an email confirmation request only when the user answers Yes. The public
 * entry points differ only in the body text and in which send method runs. The application-broker
 * variant routes through ShowInternalForApplicationBroker, which calls
 * SendEmailConfirmationRequestForApplicationBroker. The others route through ShowInternal, which
 * calls SendEmailConfirmationRequest. The cancellation token is not used for the dialog itself; it
 * is handed only to the send call.
 */
using System.Threading.Tasks;
using Mobile.Domain.Account;
using Mobile.Domain.Connection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Accounts.EmailConfirmation
{
    [Export(typeof(IConfirmationRequiredDialogService))]
    public class ConfirmationRequiredDialogService : IConfirmationRequiredDialogService
    {
        private readonly IDialogService _dialogService;
        private readonly ISendEmailConfirmationRequestService _sendEmailConfirmationRequestService;
        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;

        public ConfirmationRequiredDialogService(IDialogService dialogService,
            ISendEmailConfirmationRequestService sendEmailConfirmationRequestService,
            ICIdLoggedInUserService cIdLoggedInUserService)
        {
            _dialogService = dialogService;
            _sendEmailConfirmationRequestService = sendEmailConfirmationRequestService;
            _cIdLoggedInUserService = cIdLoggedInUserService;
        }

        /// <summary>
        /// With no logged-in user, or a null email, this yields an empty string, so the formatted
        /// text gets empty text in place of the address.
        /// </summary>
        private string Email => _cIdLoggedInUserService.LoggedInUser?.Email ?? string.Empty;

        public Task ShowForSelect(IPublicCancellationToken publicCancellationToken)
        {
            return ShowInternal(MobileStrings.ConfirmEmail_0_ToSelectText.Format(Email), publicCancellationToken);
        }

        public Task ShowForSelectForApplicationBroker(IPublicCancellationToken publicCancellationToken)
        {
            return ShowInternalForApplicationBroker(MobileStrings.ConfirmEmail_0_ToSelectText.Format(Email), publicCancellationToken);
        }

        public Task ShowForManage(IPublicCancellationToken publicCancellationToken)
        {
            return ShowInternal(MobileStrings.ConfirmEmail_0_ToManageText.Format(Email), publicCancellationToken);
        }

        public Task ShowForInteractWithStrategies(IPublicCancellationToken publicCancellationToken)
        {
            // Unlike the other entry points, this text is used as is, with no email formatted into
            // it.
            return ShowInternal(MobileStrings.SendConfirmationLinkAgainToInteractWithStrategiesText, publicCancellationToken);
        }

        private async Task ShowInternal(string content, IPublicCancellationToken publicCancellationToken)
        {
            var userAnswerResult = await _dialogService.ShowConfirmationAsync(
                MobileStrings.ConfirmationRequiredTitle,
                content,
                MobileStrings.Yes,
                MobileStrings.No);

            // SucceededWith(true) lets the send run only when the dialog completed and the answer
            // was Yes; a No answer or an unsuccessful dialog result sends nothing.
            if (userAnswerResult.SucceededWith(true))
                await _sendEmailConfirmationRequestService.SendEmailConfirmationRequest(publicCancellationToken);
        }

        /// <summary>
        /// Same dialog and answer check as ShowInternal; only the send method called on a Yes
        /// answer differs.
        /// </summary>
        private async Task ShowInternalForApplicationBroker(string content, IPublicCancellationToken publicCancellationToken)
        {
            var userAnswerResult = await _dialogService.ShowConfirmationAsync(
                MobileStrings.ConfirmationRequiredTitle,
                content,
                MobileStrings.Yes,
                MobileStrings.No);

            if (userAnswerResult.SucceededWith(true))
                await _sendEmailConfirmationRequestService.SendEmailConfirmationRequestForApplicationBroker(publicCancellationToken);
        }
    }
}
