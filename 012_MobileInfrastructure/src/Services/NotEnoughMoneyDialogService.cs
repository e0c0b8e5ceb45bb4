/*
 * From construction on, responds to not-enough-balance events by offering the user a dialog that
 * leads to funds management. The dialog appears only when funds management is enabled both for the
 * current broker and for the current account's Balance tab. A positive answer navigates to the
 * funds management app on that tab, expanded over a fullscreen chart. Events that arrive while a
 * dialog and its navigation are still in progress are dropped, not queued.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Parameters;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Trading;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Domain.Services.App;

namespace Mobile.Infrastructure.Services
{
    [Export(typeof(INotEnoughMoneyDialogService))]
    public sealed class NotEnoughMoneyDialogService : INotEnoughMoneyDialogService, IDisposable
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICurrentAccountFundsManagementEnabledValueSource _currentAccountFundsManagementEnabledValueSource;
        private readonly IDialogService _dialogService;
        private readonly IMultiAppNavigationService _multiAppNavigationService;
        private readonly INotEnoughBalanceEventSource _notEnoughBalanceEventsSource;
        /// <summary>
        /// Set for the whole dialog-and-navigation sequence; volatile, so reads see the latest
        /// write across threads.
        /// </summary>
        private volatile bool _isDialogInProgress;

        public NotEnoughMoneyDialogService(
            INotEnoughBalanceEventSource notEnoughBalanceEventsSource,
            IDialogService dialogService,
            IMultiAppNavigationService multiAppNavigationService,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            Func<FundsManagementTabKind, ICurrentAccountFundsManagementEnabledValueSource> currentAccountFundsManagementEnabledValueSourceFactory)
        {
            _notEnoughBalanceEventsSource = notEnoughBalanceEventsSource;
            _dialogService = dialogService;
            _multiAppNavigationService = multiAppNavigationService;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            // This instance creates the value source through the factory and disposes it in
            // Dispose.
            _currentAccountFundsManagementEnabledValueSource = currentAccountFundsManagementEnabledValueSourceFactory(FundsManagementTabKind.Balance);
            _notEnoughBalanceEventsSource.NotEnoughBalance += OnNotEnoughBalance;
        }

        private async void OnNotEnoughBalance()
        {
            if (_isDialogInProgress)
            {
                return;
            }

            _isDialogInProgress = true;

            await ShowDialogIfNeeded();

            // Cleared only after navigation finishes, so an event raised during navigation is also
            // ignored.
            _isDialogInProgress = false;
        }

        private async Task ShowDialogIfNeeded()
        {
            if (!CanShowDialog())
            {
                return;
            }

            var result = await _dialogService.ShowDialogAsync(MobileStrings.NotEnoughMoneyDialogService_DialogTitle, MobileStrings.NotEnoughMoneyDialogService_DialogMessage, MobileStrings.OK, MobileStrings.Cancel);

            // Cancel or a failed dialog result ends here without navigating.
            if (!result.SucceededWith(DialogButton.Positive))
            {
                return;
            }

            await _multiAppNavigationService.NavigateTo(AppKind.FundsManagementApp, new FundsManagementViewModelParameters {DesiredTabKind = FundsManagementTabKind.Balance, NeedsToBeExpandedOnFullscreenChart = true}, PublicCancellationToken.None);
        }

        private bool CanShowDialog()
        {
            // Both conditions must hold; the broker switch is read fresh on each event.
            var value = _brokerConfigurationRepository.CurrentBrokerConfiguration.IsFundsManagementEnabled && _currentAccountFundsManagementEnabledValueSource.Value;
            return value;
        }

        public void Dispose()
        {
            // Detaching stops further dialogs; the value source this instance built is released
            // along with it.
            _notEnoughBalanceEventsSource.NotEnoughBalance -= OnNotEnoughBalance;
            _currentAccountFundsManagementEnabledValueSource.Dispose();
        }
    }
}
