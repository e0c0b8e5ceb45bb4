/*
 * Tries the locally cached loginable accounts one after another until the trading connection
 * authenticates with one of them. Enter builds a queue with live accounts first and subscribes to
 * the connection's success, failure and disconnect events and to the base class's timeout tick. It
 * then starts the first attempt, which applies the broker's GUI settings on the main thread
 * dispatcher before starting the timeout and calling Authenticate. Failure handlers either retry
 * the same account, move on to the next queued one, or leave for the disconnected state, while
 * success stores the account as desired. Exit cancels pending dispatched work and detaches every
 * subscription made in Enter.
 */
using System.Timers;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.CId.GuiSettings;
using Mobile.Infrastructure.Server.Connections;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine.States;

public sealed class AuthenticatingToServerWithAnyAccountState : ServerConnectionStateBase
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ServerConnectionStateMachine");

    private readonly IDelayService _delayService;
    private readonly IDesiredAccountStorage _desiredAccountStorage;
    private readonly IGuiSettingsStorageUpdater _guiSettingsStorageUpdater;
    private readonly ILoginableCachedAccountRepository _loginableCachedAccountRepository;
    
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    /// <summary>
    /// Created once per state instance; its public token goes to every dispatched callback, delay
    /// and settings update so that Exit can stop work that is still queued or awaiting.
    /// </summary>
    private readonly IPrivateCancellationToken _privateCancellationToken;
    /// <summary>
    /// When true, a successful login goes to the other-account dialog state instead of straight to
    /// the authenticated state.
    /// </summary>
    private readonly bool _showDialog;
    private readonly ITraderAccountFromCacheRemover _traderAccountFromCacheRemover;
        
    private readonly ITradingConnection _tradingConnection;
    private readonly ITradingConnectionDelayProvider _tradingConnectionDelayProvider;

    /// <summary>
    /// Accounts not yet tried in this pass; refilled in Enter and drained one item per attempt, so
    /// no account is dequeued twice in one pass.
    /// </summary>
    private Queue<ICIdTraderAccount> _accountsQueue;
    /// <summary>
    /// The account of the latest attempt; retries, cache removal and the desired ID stored on
    /// success all read it.
    /// </summary>
    private ICIdTraderAccount _currentAccount;

    public AuthenticatingToServerWithAnyAccountState(
        bool showDialog,
        IServerConnectionStateContext context,
        ILoginableCachedAccountRepository loginableCachedAccountRepository,
        IDesiredAccountStorage desiredAccountStorage,
        ITradingConnection tradingConnection,
        IGuiSettingsStorageUpdater guiSettingsStorageUpdater,
        ITraderAccountFromCacheRemover traderAccountFromCacheRemover,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        ITradingConnectionDelayProvider tradingConnectionDelayProvider,
        IDelayService delayService)
        : base(context)
    {
        _loginableCachedAccountRepository = loginableCachedAccountRepository;
        _tradingConnection = tradingConnection;
        _desiredAccountStorage = desiredAccountStorage;
        _guiSettingsStorageUpdater = guiSettingsStorageUpdater;
        _traderAccountFromCacheRemover = traderAccountFromCacheRemover;
        _mainThreadDispatcher = mainThreadDispatcher;
        _tradingConnectionDelayProvider = tradingConnectionDelayProvider;
        _delayService = delayService;
        _showDialog = showDialog;
        _privateCancellationToken = privateCancellationTokenFactory.Create();
        _accountsQueue = new Queue<ICIdTraderAccount>();
    }

    /// <summary>
    /// Reports Disconnected while authentication is still in progress.
    /// </summary>
    public override ServerConnectionState ConnectionState => ServerConnectionState.Disconnected;

    public override string Name => nameof(AuthenticatingToServerWithAnyAccountState);

    public override void Enter()
    {
        // With nothing cached there is nothing to try, so it leaves before subscribing to any
        // event.
        if (_loginableCachedAccountRepository.Accounts.Count == 0)
        {
            _logger.Info($"{Name}: No accounts found, something totally wrong happened, moving to disconnected state.");
            Transition.MoveToDisconnectedState(DisconnectReason.NoAccountStored);
            return;
        }

        // OrderByDescending on a bool puts true first and keeps the repository order within each
        // group, so demo A, live B, demo C becomes B, A, C.
        var orderedAccounts = _loginableCachedAccountRepository.Accounts.OrderByDescending(account => account.IsLive);
        _accountsQueue = new Queue<ICIdTraderAccount>(orderedAccounts);

        _tradingConnection.Authenticated += OnAuthenticated;
        _tradingConnection.Disconnected += OnDisconnected;
        _tradingConnection.AuthenticateFailed += OnAuthFailed;
        _tradingConnection.LegacyAuthenticateFailed += OnLegacyAuthFailed;
        // Handlers are attached before the first attempt so that none of its results are missed.
        TimeoutTimer.Tick += OnTimeoutElapsed;

        _logger.Info($"{Name}: Connecting timeout timer has been started.");
        TryToAuthenticateWithNextAccount();
    }

    private void TryToAuthenticateWithNextAccount()
    {
        // An empty queue means every account failed or was skipped in this pass, which is reported
        // with the same reason as having no stored account.
        if (!_accountsQueue.TryDequeue(out var account))
        {
            _logger.Info($"{Name}: No more accounts to try, moving to disconnected state.");
            Transition.MoveToDisconnectedState(DisconnectReason.NoAccountStored);
            return;
        }

        _currentAccount = account;
        
        _logger.Info($"{Name}: Trying to authenticate with next account: {_currentAccount.CtidTraderAccountId}.");
        
        // The attempt runs through the main thread dispatcher with the private token, so it is
        // dropped if Exit cancels before it runs.
        _mainThreadDispatcher.ExecuteAsync(() => { TryToAuthenticate(); }, Name + ".TryToAuthenticate", DispatcherPriority.Medium, _privateCancellationToken.PublicToken);
    }

    private async Task TryToAuthenticate()
    {
        // Settings for the account's broker are applied before authenticating; a cancellation of
        // this await is absorbed by HandleCancellation, so the check below decides whether to
        // continue.
        await _guiSettingsStorageUpdater
            .ApplyAsync(
                _currentAccount.BrokerName,
                _privateCancellationToken.PublicToken)
            .HandleCancellation();
        
        if (_privateCancellationToken.IsCanceled)
        {
            return;
        }
            
        // The timeout is started only after the settings update finishes, so it measures the
        // Authenticate call alone.
        TimeoutTimer.Start();
        _tradingConnection.Authenticate(_currentAccount);
    }

    private void OnAuthenticated()
    {
        // The winning account becomes the desired one and is persisted before leaving the state.
        _desiredAccountStorage.SetDesiredCtidTraderAccountId(_currentAccount.CtidTraderAccountId);
        _desiredAccountStorage.PersistDesiredAccount();
        
        if (_showDialog)
        {
            Transition.MoveToShowAnotherAccountDialogState();
        }
        else
        {
            Transition.MoveToAuthenticatedState();
        }
    }

    private void OnAuthFailed(AuthenticationError authenticationError)
    {
        // Each failure stops the timeout first; every branch below either restarts it through a
        // new attempt or leaves the state.
        TimeoutTimer.Stop();
        _logger.Info($"{Name}: {nameof(OnAuthFailed)}, {nameof(authenticationError)}: {authenticationError}");

        switch (authenticationError)
        {
            // Retries the same account without reapplying settings or touching the queue.
            case AuthenticationError.NeedToAuthenticateApplication:
                TryToReauthenticate();
                break;
            // An invalid login moves to the next account but leaves this one in the cache.
            case AuthenticationError.InvalidTraderLogin:
                TryToAuthenticateWithNextAccount();
                break;
            // Disabled and broker-mismatch errors end the whole search after removing the account
            // from the cache, even when other accounts remain queued.
            case AuthenticationError.AccountIsDisabled:
                ClearCache();
                Transition.MoveToDisconnectedState(DisconnectReason.AccountDisabled);
                break;
            case AuthenticationError.BrokerIsNotAvailable:
                ClearCache();
                Transition.MoveToDisconnectedState(DisconnectReason.AccountNotBelongToCurrentBroker);
                break;
            // Unknown and unlisted errors drop the account from the cache and try the next one.
            case AuthenticationError.Unknown:
            default:
                ClearCache();
                TryToAuthenticateWithNextAccount();
                break;
        }
    }

    private void OnLegacyAuthFailed(LegacyAuthenticationError authenticationError)
    {
        TimeoutTimer.Stop();
        _logger.Info($"{Name}: {nameof(OnLegacyAuthFailed)}, {nameof(authenticationError)}: {authenticationError}");

        switch (authenticationError)
        {
            case LegacyAuthenticationError.NeedToAuthenticateApplication:
                TryToReauthenticate();
                break;
            // These legacy errors remove the account from the cache before moving on; the group
            // below moves on but keeps it cached.
            case LegacyAuthenticationError.TraderLoginNotFound:
            case LegacyAuthenticationError.InvalidCredentials:
                ClearCache();
                TryToAuthenticateWithNextAccount();
                break;
            case LegacyAuthenticationError.InvalidRedirectPath:
            case LegacyAuthenticationError.InvalidServer:
            case LegacyAuthenticationError.AccountNotAuthorized:
            case LegacyAuthenticationError.Unknown:
            default:
                TryToAuthenticateWithNextAccount();
                break;
        }
    }

    private void OnDisconnected(DisconnectReason disconnectReason)
    {
        _logger.Info($"{Name}: {nameof(OnDisconnected)}, {nameof(disconnectReason)}: {disconnectReason}");
        TimeoutTimer.Stop();

        // For these two reasons no retry is scheduled; only the timer is stopped.
        if (disconnectReason is DisconnectReason.AccountDisabled or DisconnectReason.AccountNotBelongToCurrentBroker)
        {
            return;
        }

        _mainThreadDispatcher.ExecuteAsync(async () =>
        {
            // The token is checked before and after the delay because Exit can run while the
            // callback is queued or while it waits.
            if (_privateCancellationToken.IsCanceled)
            {
                return;
            }
            
            // Only a closed connection waits the provider's delay between attempts; any other
            // reason retries the same account at once.
            if (disconnectReason == DisconnectReason.ConnectionClosed)
            {
                var delay = _tradingConnectionDelayProvider.GetDelayBetweenAttempts();
                await _delayService.Delay(delay, _privateCancellationToken.PublicToken).HandleCancellation();
            }
            
            if (_privateCancellationToken.IsCanceled)
            {
                return;
            }
            
            TryToReauthenticate();
        }, Name + ".TryToReauthenticate", DispatcherPriority.Medium, _privateCancellationToken.PublicToken);
    }

    private void OnTimeoutElapsed()
    {
        _logger.Info($"{Name}: Connecting timeout elapsed. Go to disconnected state and raise need reconnection event.");
        TimeoutTimer.Stop();

        // A timeout retries the same account through the main thread dispatcher rather than moving
        // on in the queue.
        _mainThreadDispatcher.ExecuteAsync(TryToReauthenticate, Name + ".TryToReauthenticate", DispatcherPriority.Medium, _privateCancellationToken.PublicToken);
    }

    /// <summary>
    /// Used by application reauthentication, disconnects and timeouts: restarts the timeout and
    /// authenticates _currentAccount again, skipping the settings update.
    /// </summary>
    private void TryToReauthenticate()
    {
        TimeoutTimer.Start();
        _tradingConnection.Authenticate(_currentAccount);
    }

    private void ClearCache()
    {
        _traderAccountFromCacheRemover.RemoveAccountIfExist(_currentAccount.CtidTraderAccountId);
    }

    public override void Exit()
    {
        // Cancelling first makes queued dispatcher work, pending delays and a running settings
        // update see a cancelled token.
        _privateCancellationToken.TryCancel();
        TimeoutTimer.Stop();
        // Detaches exactly the handlers Enter attached, so a later instance of this state does not
        // receive the same events twice.
        TimeoutTimer.Tick -= OnTimeoutElapsed;

        _tradingConnection.Authenticated -= OnAuthenticated;
        _tradingConnection.AuthenticateFailed -= OnAuthFailed;
        _tradingConnection.LegacyAuthenticateFailed -= OnLegacyAuthFailed;
        _tradingConnection.Disconnected -= OnDisconnected;
    }
}
