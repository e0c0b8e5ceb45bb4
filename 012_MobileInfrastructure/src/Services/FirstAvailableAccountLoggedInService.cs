/*
 * Shows a modal notice that logging in to an account failed, and keeps offering it until the user
 * accepts. RequestConfirmation sets NeedsConfirmation, subscribes to NavigationEnded and makes a
 * first attempt. Each attempt is skipped while the back stack holds an authentication or dialog
 * view model, so later navigations retry. Accepting clears the flag, which raises Confirmed, and
 * removes the navigation subscription; Dispose also removes it and disposes the operation wrapper.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Async;
using Mobile.Domain.Services;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services
{
    [Export(typeof(IFirstAvailableAccountLoggedInService))]
    public class FirstAvailableAccountLoggedInService : IFirstAvailableAccountLoggedInService, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FirstAvailableAccountLoggedInService));
        private readonly IBackStackInformationService _backStackInformationService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly ISingularAsyncOperation _showConfirmationOperation;
        private bool _needsConfirmation;

        public FirstAvailableAccountLoggedInService(
            IDialogService dialogService,
            IBackStackInformationService backStackInformationService,
            INavigationService navigationService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _dialogService = dialogService;
            _backStackInformationService = backStackInformationService;
            _navigationService = navigationService;
            // Attempts start this operation object rather than calling ShowConfirmation directly;
            // its name is built from the class and method names.
            _showConfirmationOperation = singularAsyncOperationFactory.Create(nameof(FirstAvailableAccountLoggedInService) + "." + nameof(ShowConfirmation), ShowConfirmation);
        }

        public bool NeedsConfirmation
        {
            get => _needsConfirmation;
            // Confirmed fires only on a true-to-false change; assigning the current value again
            // does nothing.
            private set
            {
                if (_needsConfirmation == value)
                {
                    return;
                }

                _needsConfirmation = value;

                if (!_needsConfirmation)
                {
                    Confirmed.Raise();
                }
            }
        }

        public void RequestConfirmation()
        {
            _logger.Info($"Confirmation requested");

            NeedsConfirmation = true;

            SubscribeToEvents();

            TryShowConfirmation();
        }

        public event Action? Confirmed;

        private void SubscribeToEvents()
        {
            _navigationService.NavigationEnded += TryShowConfirmation;
        }

        private void TryShowConfirmation()
        {
            if (!NeedsConfirmation)
            {
                _logger.Info($"No need to show confirmation");
                return;
            }

            // While an authentication screen is on the back stack, the notice waits for a later
            // NavigationEnded.
            if (_backStackInformationService.ContainsAnyAssignableType(typeof(IAuthenticationViewModelBase)))
            {
                _logger.Info($"On {nameof(IAuthenticationViewModelBase)} screen");
                return;
            }

            if (_backStackInformationService.ContainsAnyAssignableType(typeof(IDialogViewModel)))
            {
                _logger.Info("On IDialogVM screen");
                return;
            }

            _showConfirmationOperation.Start(null);
        }

        private async Task ShowConfirmation(IPublicCancellationToken cancellationToken)
        {
            // Only an OK button is offered; the second button text is empty.
            var result = await _dialogService.ShowModalConfirmationAsync(
                MobileStrings.UnableToLogInToAccountTitle,
                MobileStrings.UnableToLogInToAccountText,
                MobileStrings.OK,
                string.Empty);

            // Any other outcome leaves the flag set and the subscription in place, so the next
            // navigation end tries again.
            if (result.SucceededWith(true))
            {
                NeedsConfirmation = false;

                UnsubscribeFromEvents();
            }
        }

        private void UnsubscribeFromEvents()
        {
            _navigationService.NavigationEnded -= TryShowConfirmation;
        }

        /// <summary>
        /// Unsubscribing here covers the case where the user never accepted and the handler is
        /// still attached.
        /// </summary>
        public void Dispose()
        {
            _showConfirmationOperation.Dispose();

            UnsubscribeFromEvents();
        }
    }
}
