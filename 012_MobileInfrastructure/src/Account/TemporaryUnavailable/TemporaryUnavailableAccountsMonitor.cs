/*
 * Watches the visible linked accounts for ones flagged temporarily unavailable and keeps polling
 * until none are left. The polling loop runs inside a singular async operation. It starts at
 * construction and whenever the logged-in user id changes. Server authentication or disconnection
 * also starts it, after an accounts refresh, but only when no run is in progress. Each round
 * waits, refreshes the accounts and reads their statuses again. Once per run, if the last
 * logged-in account is unavailable while another account is available, the loop shows a message
 * box and then logs into the first available account.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Account.TemporaryUnavailable;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Infrastructure.Account.TemporaryUnavailable;

[Export(default(InstanceKind), typeof(ITemporaryUnavailableAccountsMonitor))]
public class TemporaryUnavailableAccountsMonitor : ITemporaryUnavailableAccountsMonitor
{
    /// <summary>
    /// Wait between polls while at least one account is usable; ShortTimeout is used instead when
    /// every visible account is flagged unavailable.
    /// </summary>
    public static readonly TimeSpan LongTimeout = 60.Seconds();
    public static readonly TimeSpan ShortTimeout = 5.Seconds();
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("TemporaryUnavailableAccountsMonitor");
    private readonly IAccountsFromAllBrokersRepository _accountsFromAllBrokersRepository;
    private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
    private readonly IConnectionManager _connectionManager;
    private readonly IDelayService _delayService;
    private readonly IDialogService _dialogService;
    private readonly ILastLoggedInUserInformationService _lastLoggedInUserInformationService;
    private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
    private readonly ISingularAsyncOperation _singularAsyncOperation;
    private readonly IVisibleLinkedAccountRepository _visibleLinkedAccountRepository;
    /// <summary>
    /// Keeps the dialog to at most one per run; reset at the start of each run.
    /// </summary>
    private bool _dialogWasShown;
    /// <summary>
    /// User id the last run was started for, or null when no user was logged in; compared against
    /// the current id to skip repeated starts for the same user.
    /// </summary>
    private long? _userId;

    public TemporaryUnavailableAccountsMonitor(
        IDelayService delayService,
        IDialogService dialogService,
        IConnectionManager connectionManager,
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IVisibleLinkedAccountRepository visibleLinkedAccountRepository,
        ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
        IAccountsFromAllBrokersRepository accountsFromAllBrokersRepository,
        ILastLoggedInUserInformationService lastLoggedInUserInformationService,
        IServerConnectionStatusProvider serverConnectionStatusProvider)
    {
        _delayService = delayService;
        _dialogService = dialogService;
        _connectionManager = connectionManager;
        _visibleLinkedAccountRepository = visibleLinkedAccountRepository;
        _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
        _accountsFromAllBrokersRepository = accountsFromAllBrokersRepository;
        _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
        _serverConnectionStatusProvider = serverConnectionStatusProvider;

        // The polling loop only runs through this operation; IsCompleted on it tells whether a run
        // is still going.
        _singularAsyncOperation = singularAsyncOperationFactory.Create(
            nameof(TemporaryUnavailableAccountsMonitor),
            WaitForAllAccountsBecomeAvailableAsync);

        _cIdMainConnectionStatusProvider.LoggedIn += OnCtidLoggedIn;
        _serverConnectionStatusProvider.Authenticated += OnAuthenticated;
        _serverConnectionStatusProvider.Disconnected += OnDisconnected;
        // With _userId still null, a logged-in user starts the loop at once; if nobody is logged
        // in, null equals null and nothing starts.
        StartOperationWhenNewUserLoggedIn();
    }

    private void OnDisconnected(DisconnectReason obj)
    {
        RequestAccountsAndRunSingularOperationIfNeeded();
    }

    private void OnAuthenticated(AuthenticatedArgs obj)
    {
        RequestAccountsAndRunSingularOperationIfNeeded();
    }

    /// <summary>
    /// Fired from the connection event handlers without being awaited. If a run is still going it
    /// returns without refreshing, because that run already refreshes the accounts on every round.
    /// </summary>
    private async void RequestAccountsAndRunSingularOperationIfNeeded()
    {
        if (!_singularAsyncOperation.IsCompleted)
        {
            return;
        }

        await _accountsFromAllBrokersRepository.RequestsAccountsUpdatingAsync(PublicCancellationToken.None);
        _singularAsyncOperation.Start();
    }

    private void OnCtidLoggedIn(CIdLoggedInEventArgs a)
    {
        StartOperationWhenNewUserLoggedIn();
    }

    private void StartOperationWhenNewUserLoggedIn()
    {
        // Nullable comparison: a change from null to 42 or from 42 to 7 starts a run, while 42 to
        // 42 returns early.
        var currentUserId = _cIdMainConnectionStatusProvider.LoggedInUser?.UserId;
        if (currentUserId == _userId)
        {
            return;
        }

        _userId = currentUserId;
        _singularAsyncOperation.Start();
    }

    private async Task WaitForAllAccountsBecomeAvailableAsync(IPublicCancellationToken publicCancellationToken)
    {
        _dialogWasShown = false;
        var (availableAccountsExists, needWait) = await GetAccountsStatuses(publicCancellationToken);

        while (needWait)
        {
            _logger.Info("Unavailable accounts found");
            // Not awaited, because the method is async void, so the delay below starts while the
            // dialog may still be open.
            ShowDialogIfNeeded(availableAccountsExists, publicCancellationToken);

            // Example: one available and one unavailable account wait 60 seconds; only unavailable
            // accounts wait 5 seconds.
            var timeout = availableAccountsExists ? LongTimeout : ShortTimeout;
            await _delayService.Delay(timeout, publicCancellationToken);
            _logger.Info("Unavailable accounts found. Waiting availability.");

            await _accountsFromAllBrokersRepository.RequestsAccountsUpdatingAsync(publicCancellationToken);

            (availableAccountsExists, needWait) = await GetAccountsStatuses(publicCancellationToken);
        }

        _logger.Info("No unavailable accounts found");
    }

    private async Task<(bool AvailableAccountsExists, bool NeedWait)> GetAccountsStatuses(
        IPublicCancellationToken publicCancellationToken)
    {
        await _visibleLinkedAccountRepository.ReadyAsync(publicCancellationToken);
        // Both flags come from the same list: [unavailable, available] gives (true, true), all
        // unavailable gives (false, true), and an empty list gives (false, false), which ends the
        // loop at once.
        var availableAccountsExists = _visibleLinkedAccountRepository.Accounts.Any(a => !a.TemporaryUnavailable);
        var needWait = _visibleLinkedAccountRepository.Accounts.Any(a => a.TemporaryUnavailable);
        return (availableAccountsExists, needWait);
    }

    private async void ShowDialogIfNeeded(
        bool availableAccountsExists,
        IPublicCancellationToken publicCancellationToken)
    {
        if (_dialogWasShown)
        {
            return;
        }

        // An available account is required so there is somewhere to switch to after the dialog.
        if (!availableAccountsExists)
        {
            return;
        }

        var account = TryToGetLastLoggedInAccount();

        // Returns when no account matches the last login (null) or when that account is currently
        // available.
        if (account is not { TemporaryUnavailable: true })
        {
            return;
        }

        // Set before the awaited dialog so the next loop round, which can run while the dialog is
        // still open, does not show a second one.
        _dialogWasShown = true;

        await _dialogService.ShowMessageBoxAsync(
            MobileStrings.Error,
            string.Format(MobileStrings.CannotLoginInto_0_ItShouldBecomeAvailable, account.TraderLogin),
            MobileStrings.OK);

        // Skips the switch when the run's token was cancelled while the dialog was open.
        if (!publicCancellationToken.IsCanceled)
        {
            await LoginToFirstAvailableAccount(publicCancellationToken);
        }
    }

    /// <summary>
    /// Matches both login and broker name, so one login held at two brokers is not confused;
    /// returns null when nothing matches.
    /// </summary>
    private ICIdTraderAccount? TryToGetLastLoggedInAccount()
    {
        return _visibleLinkedAccountRepository.Accounts
            .FirstOrDefault(a =>
                a.TraderLogin == _lastLoggedInUserInformationService.Login &&
                a.BrokerName == _lastLoggedInUserInformationService.BrokerName);
    }

    private async Task LoginToFirstAvailableAccount(IPublicCancellationToken cancellationToken)
    {
        // Reads the list again after the dialog, because it may have changed while the dialog was
        // open; no login happens if no account is available now.
        await _visibleLinkedAccountRepository.ReadyAsync(cancellationToken);
        var account = _visibleLinkedAccountRepository.Accounts.FirstOrDefault(a => !a.TemporaryUnavailable);
        if (account == null)
        {
            return;
        }

        _connectionManager.LoginToServerWithExistingAccount(account);
    }

    public void Dispose()
    {
        _cIdMainConnectionStatusProvider.LoggedIn -= OnCtidLoggedIn;
        _serverConnectionStatusProvider.Authenticated -= OnAuthenticated;
        _serverConnectionStatusProvider.Disconnected -= OnDisconnected;
        // The three handlers are removed first so no event restarts the operation while it is
        // being disposed.
        _singularAsyncOperation.Dispose();
    }
}
