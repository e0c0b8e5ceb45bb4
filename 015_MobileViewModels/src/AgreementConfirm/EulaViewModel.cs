/*
 * Shows an updated EULA dialog that lets the user open its details in a browser or acknowledge it.
 * Other dialogs are postponed from construction until Dispose. Acknowledging confirms the
 * agreement through the repository and disables the command while that runs. It then closes the
 * dialog only when the EULA no longer appears among the agreements awaiting confirmation. Dispose
 * cancels any pending confirmation through the private cancellation token.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.AgreementConfirmation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Dialogs;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.AgreementConfirm
{
    [Export(InstanceKind.PerDependency, ExportedTypes = [typeof(IEulaViewModel)])]
    public class EulaViewModel : DialogViewModelBase, IEulaViewModel
    {
        private readonly IAgreementConfirmationRepository _agreementConfirmationRepository;
        private readonly IDisposable _dialogsPostponedOperation;
        private readonly INavigationService _navigationService;
        private readonly IPrivateCancellationToken _privateCancellationToken; 
        private bool _isInProgress;

         public EulaViewModel(IDialogPostponeService dialogPostponeService,INavigationService navigationService,IBuildConfiguration buildConfiguration,IBrowserService browserService, ILinkLocalizationService linkLocalizationService, IAgreementConfirmationRepository agreementConfirmationRepository, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _navigationService = navigationService;
            _agreementConfirmationRepository = agreementConfirmationRepository;
            _privateCancellationToken = privateCancellationTokenFactory.Create();

            // The returned handle keeps other dialogs postponed, and disposing it in Dispose
            // releases them.
            _dialogsPostponedOperation = dialogPostponeService.PostponeDialogs();

            MoreDetailsCommand = new MobileRelayCommand(() =>
            {
                var url = linkLocalizationService.FormatLinkWithLanguage(buildConfiguration.EulaLink);
                browserService.OpenSystemPreferredBrowser(url);
            });

            // The can-execute check reads _isInProgress, so the command stays disabled between the
            // two RaiseCanExecuteChanged calls in the handler.
            AcknowledgeAndContinueCommand = new MobileRelayCommand(AcknowledgeAndContinueCommandExecute, () => !_isInProgress);
        }

        public override string AnalyticScreenId => "Eula";
        public IMobileCommand MoreDetailsCommand { get; }
        public IMobileCommand AcknowledgeAndContinueCommand { get; }
        public override string Title => MobileStrings.AgreementConfirm_OurEulaForCTraderHasBeenUpdated;


        private async void AcknowledgeAndContinueCommandExecute()
        {
            // A tap before the repository is ready does nothing, and the flag is left unchanged.
            if (_agreementConfirmationRepository.IsNotReady())
            {
                return;
            }
            
            // Setting the flag and raising CanExecuteChanged before the await blocks repeated taps
            // while the request is outstanding.
            _isInProgress = true;
            AcknowledgeAndContinueCommand.RaiseCanExecuteChanged();
            
            await _agreementConfirmationRepository.ConfirmAgreementAsync(AgreementType.Eula,_privateCancellationToken.PublicToken).HandleCancellation();
            // Success is judged by asking the repository again, not by the awaited call. If the
            // EULA is still listed, for example after a failed or cancelled request, the dialog
            // stays open and the button is enabled again.
            var isEulaConfirmed = IsEulaConfirmed(_agreementConfirmationRepository);
            
            _isInProgress = false;
            AcknowledgeAndContinueCommand.RaiseCanExecuteChanged();
            
            if (isEulaConfirmed)
            {
                _navigationService.TryDisposeAndClose(this);
            }
        }

        /// <summary>
        /// The EULA counts as confirmed when it is absent from the list of agreements still needing
        /// confirmation.
        /// </summary>
        private static bool IsEulaConfirmed(IAgreementConfirmationRepository agreementConfirmationRepository)
        {
            return !agreementConfirmationRepository.GetAgreementsForConfirmation().Contains(AgreementType.Eula);
        }

        public override void Dispose()
        {
            // The token is cancelled before anything is disposed, so an in-flight
            // ConfirmAgreementAsync receives cancellation.
            _privateCancellationToken.Cancel();
            
            MoreDetailsCommand.Dispose();
            AcknowledgeAndContinueCommand.Dispose();
            _dialogsPostponedOperation.Dispose();

            base.Dispose();
        }
    }
}
