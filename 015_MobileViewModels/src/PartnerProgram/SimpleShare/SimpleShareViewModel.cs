/*
 * View model for the share screen. It shows a titled invite link, offers share and copy commands,
 * and exposes a terms-of-service hyperlink localized to the current language. The link text is a
 * calculated field that is recomputed when the link service's readiness changes or the current
 * broker configuration changes. Both commands are enabled only while that text is non-empty.
 * Dispose detaches both event handlers and disposes the commands and the hyperlink view model
 * before calling the base class.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Parameters;
using Mobile.Domain.Localization;
using Mobile.Domain.PopupNotifications;
using Core.Tools.NotifyPropertyChanged;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.Hyperlink;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Commands;
using Mobile.LocalizedStrings;
using Core.Tools.Threading;
using Mobile.Domain.Async;

namespace Mobile.ViewModels.PartnerProgram.SimpleShare
{
    [Export(Kind = InstanceKind.SingleInstancePerOwnerContainer, ExportAs = [typeof(ISimpleShareViewModel), typeof(SimpleShareViewModel)])]
    public class SimpleShareViewModel : ViewModel, ISimpleShareViewModel
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICopyTextToClipboardService _clipboardService;
        /// <summary>
        /// Holds the value behind Link, recomputed through GetLinkText each time it is refreshed.
        /// </summary>
        private readonly ICalculatedField<string> _linkField;
        private readonly ISimpleShareLinkGenerationService _simpleShareLinkGenerationService;
        private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;

        public SimpleShareViewModel(
            ISimpleShareLinkGenerationService simpleShareLinkGenerationService,
            IShareLinkService shareLinkService,
            ICopyTextToClipboardService clipboardService,
            IHyperlinkViewModelFactory hyperlinkViewModelFactory,
            IBuildConfiguration buildConfiguration,
            ILinkLocalizationService linkLocalizationService,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _clipboardService = clipboardService;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;

            _simpleShareLinkGenerationService = simpleShareLinkGenerationService;
            _simpleShareLinkGenerationService.IsReadyChanged += OnIsReadyChanged;

            // The field is created before the commands because their can-execute predicates read
            // Link.
            _linkField = CalculatedFields.CreateCalculatedField(this, nameof(Link), GetLinkText);

            // Sharing passes the whole Link text, which includes the title line above the URL.
            ShareCommand = mobileRelayCommandFactory.Create(() => shareLinkService.Share(Link), () => Link != string.Empty);

            CopyCommand = mobileRelayCommandFactory.Create(() => CopyLink(), () => Link != string.Empty);

            TermsHyperlinkViewModel = hyperlinkViewModelFactory.Create(MobileStrings.TermsAndConditions,
                linkLocalizationService.FormatLinkWithLanguage(buildConfiguration.TermsOfServiceLink));

            // A broker change can alter both the broker name in the title and whether the nickname
            // parameter is included, so the text is refreshed.
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnCurrentBrokerConfigurationChanged;

        }

        public string AnalyticScreenId => "SimpleShare";

        public string Title => MobileStrings.Share;

        public string Link => _linkField.Value;
        public IMobileCommand ShareCommand { get; }
        public IMobileCommand CopyCommand { get; }

        public IHyperlinkViewModel TermsHyperlinkViewModel { get; }


        private void OnIsReadyChanged()
        {
            // Readiness flips the text between empty and filled, so the commands must re-evaluate
            // their can-execute state as well as the text.
            _linkField.Refresh();
            CopyCommand.RaiseCanExecuteChanged();
            ShareCommand.RaiseCanExecuteChanged();
        }

        private void OnCurrentBrokerConfigurationChanged()
        {
            _linkField.Refresh();
        }

        private string GetLinkText()
        {
            // Checking readiness first avoids the InvalidOperationException that GetLink throws
            // when not ready.
            if (!_simpleShareLinkGenerationService.IsReady)
            {
                return string.Empty;
            }
            var link = _simpleShareLinkGenerationService.GetLink();
            var linkTitile = string.Format(MobileStrings.LinkTo__0__cTrader, _brokerConfigurationRepository.CurrentBrokerConfiguration.Name);
            // For broker name N and link L, the result is the localized title containing N, a
            // newline, then L. An empty L stays empty, which keeps both commands disabled.
            return link == string.Empty ? string.Empty : (linkTitile + Environment.NewLine + link);
        }

        private void CopyLink()
        {
            // The clipboard receives the same two-line text that is shared, and then a success
            // popup is shown.
            _clipboardService.CopyToClipboard(Link);
            _singleStatePopupNotificationFactory.CreateSuccess(MobileStrings.LinkIsCopiedToClipboard, MobileStrings.YouCanShareThisLinkWithYourFriendsToInviteThemToTheApp).Show();
        }

        public override void Dispose()
        {
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnCurrentBrokerConfigurationChanged;
            ShareCommand.Dispose();
            CopyCommand.Dispose();
            TermsHyperlinkViewModel.Dispose();
            _simpleShareLinkGenerationService.IsReadyChanged -= OnIsReadyChanged;
            base.Dispose();
        }
    }
}
