/*
 * Backs an email-confirmation screen that shows the logged-in user's email, possibly masked, with
 * text that depends on whether it is confirmed, and a command that sends a confirmation link.
 * Displayed values are calculated fields that are recomputed only when Refresh is called. Profile
 * updates refresh the information text and the confirmed flag, culture changes refresh the two
 * localized texts, and a successful send refreshes the button title. The command is enabled only
 * while the request service is ready and no send has yet succeeded. Dispose removes the three
 * subscriptions the constructor makes.
 */
using System.Threading.Tasks;
using Mobile.Domain;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Localization;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Extensions;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async.Factories;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Accounts.EmailConfirmation
{
    [Export(typeof(IEmailConfirmationViewModel), InstanceKind.Instance)]
    public class EmailConfirmationViewModel : ViewModel, IEmailConfirmationViewModel, ICurrentCultureChangedListener
    {
        private readonly IAnalyticService _analyticService;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdLoggedInUserService _cIdMainConnectionStatusProvider;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly IHideEmailService _hideEmailService;
        private readonly ISendEmailConfirmationRequestService _emailConfirmationRequestService;
        private readonly IThreadSafeField<string> _errorMessage;
        private readonly ICalculatedField<string> _informationText;
        private readonly ICalculatedField<bool> _isEmailConfirmed;
        private readonly ICalculatedField<string> _sendEmailConfirmationButtonTitle;
        /// <summary>
        /// Set only after a successful send and never reset. After that, the command stays disabled
        /// and the button reads LinkSent for the rest of this instance's life.
        /// </summary>
        private bool _wasRequestSuccessful;

        public EmailConfirmationViewModel(ISendEmailConfirmationRequestService emailConfirmationRequestService,
            ICIdLoggedInUserService cIdMainConnectionStatusProvider,
            IBuildConfiguration buildConfiguration,
            IAsyncMobileRelayCommandWithBusyFactory asyncMobileRelayCommandWithBusyFactory,
            IAnalyticService analyticService,
            ICurrentCultureService currentCultureService,
            IHideEmailService hideEmailService)
        {
            _emailConfirmationRequestService = emailConfirmationRequestService;
            _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
            _buildConfiguration = buildConfiguration;
            _analyticService = analyticService;
            _currentCultureService = currentCultureService;
            _hideEmailService = hideEmailService;

            // CanSendConfirmationLink acts as the command's can-execute check; it is re-evaluated
            // when the request service's readiness changes.
            SendConfirmationLinkCommand = asyncMobileRelayCommandWithBusyFactory.Create(
                SendConfirmationLink,
                CanSendConfirmationLink,
                true);

            _sendEmailConfirmationButtonTitle = this.CreateCalculatedField(nameof(SendConfirmationLinkButtonTitle),
                CalculateSendConfirmationLinkButtonTitle);

            _informationText = this.CreateCalculatedField(nameof(InformationText), CalculateInformationText);

            // Starts empty; it is cleared on a successful send and holds the error description
            // after a failed one.
            _errorMessage = this.CreateMutable(string.Empty);

            _isEmailConfirmed = this.CreateCalculatedField(nameof(IsEmailConfirmed), CalculateIsEmailConfirmed);

            // These subscriptions keep this instance reachable from the services until Dispose
            // removes them.
            _emailConfirmationRequestService.IsReadyChanged += EmailConfirmationRequestServiceOnIsReadyChanged;
            _cIdMainConnectionStatusProvider.ProfileUpdated += CIdMainConnectionStatusProviderOnProfileUpdated;
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this);
        }

        /// <summary>
        /// Only the texts built from localized strings are refreshed; IsEmailConfirmed does not
        /// depend on the culture.
        /// </summary>
        public void OnCurrentCultureChanged()
        {
            _informationText.Refresh();
            _sendEmailConfirmationButtonTitle.Refresh();
        }


        public IMobileCommand SendConfirmationLinkCommand { get; }

        public string SendConfirmationLinkButtonTitle => _sendEmailConfirmationButtonTitle.Value;

        public string InformationText => _informationText.Value;

        public string ErrorMessage
        {
            get => _errorMessage.Get();
            private set => _errorMessage.Set(value);
        }

        public bool IsEmailConfirmed => _isEmailConfirmed.Value;

        private bool CalculateIsEmailConfirmed()
        {
            // No logged-in user counts as not confirmed.
            return _cIdMainConnectionStatusProvider.LoggedInUser?.IsEmailConfirmed ?? false;
        }

        private void CIdMainConnectionStatusProviderOnProfileUpdated()
        {
            // The button title is left alone because it depends only on _wasRequestSuccessful, not
            // on the profile.
            _informationText.Refresh();
            _isEmailConfirmed.Refresh();
        }

        private string CalculateInformationText()
        {
            var cIdUserProfile = _cIdMainConnectionStatusProvider.LoggedInUser;

            // With no user or a confirmed email, the general template is used with the build's ID
            // name. It shows "-" when there is no user or no email. Otherwise the not-confirmed
            // template shows the masked address.
            if (cIdUserProfile == null || cIdUserProfile.IsEmailConfirmed)
                return string.Format(MobileStrings.EmailAlertsView_cTraderIdEmail, _buildConfiguration.CTraderIdName,
                    cIdUserProfile == null || cIdUserProfile.Email == null ? "-" : _hideEmailService.HideIfNeeded(cIdUserProfile.Email));

            return string.Format(MobileStrings.EmailAlerts_EmailNotConfirmedTemplate, _hideEmailService.HideIfNeeded(cIdUserProfile.Email));
        }

        private void EmailConfirmationRequestServiceOnIsReadyChanged()
        {
            SendConfirmationLinkCommand.RaiseCanExecuteChanged();
        }

        private string CalculateSendConfirmationLinkButtonTitle()
        {
            return _wasRequestSuccessful ? MobileStrings.LinkSent : MobileStrings.EmailAlerts_SendConfirmationLink;
        }

        private bool CanSendConfirmationLink()
        {
            // For example, with IsReady true and no earlier success this returns true. After a
            // successful send it returns false whatever IsReady is.
            return !_wasRequestSuccessful && _emailConfirmationRequestService.IsReady;
        }

        private async Task SendConfirmationLink()
        {
            // The event is tracked before the request, so it is recorded even when the send fails.
            _analyticService.Track(new EmailConfirmationLinkRequestedAnalyticEvent());

            // PublicCancellationToken.None means this send cannot be cancelled from the view
            // model.
            var result = await _emailConfirmationRequestService.SendEmailConfirmationRequest(PublicCancellationToken.None);

            if (result.Succeeded)
            {
                ErrorMessage = string.Empty;
                _wasRequestSuccessful = true;
                // The title is a calculated field and does not observe _wasRequestSuccessful, so
                // it must be refreshed by hand to show LinkSent.
                _sendEmailConfirmationButtonTitle.Refresh();
            }
            else
                ErrorMessage = result.Error?.Description;
        }

        public override void Dispose()
        {
            _cIdMainConnectionStatusProvider.ProfileUpdated -= CIdMainConnectionStatusProviderOnProfileUpdated;
            _emailConfirmationRequestService.IsReadyChanged -= EmailConfirmationRequestServiceOnIsReadyChanged;
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

            SendConfirmationLinkCommand.Dispose();
            _errorMessage.Dispose();

            base.Dispose();
        }
    }
}
