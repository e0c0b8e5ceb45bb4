/*
 * Tries to log in with the single cached account whose ID matches the stored desired ID, retrying
 * that same account after timeouts, disconnects and application-reauthentication requests. Enter
 * runs on the main thread: it looks the account up, subscribes to the connection and timeout
 * events and starts an attempt that applies the broker's GUI settings before calling Authenticate.
 * Success persists the desired account and moves to the authenticated state. Login failures move
 * on to the any-account state or, for disabled or broker-mismatched accounts, to the disconnected
 * state. Exit cancels pending work and detaches all handlers.
 */
using System.Timers;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.CId.GuiSettings;
using Mobile.Infrastructure.Server.Connections;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine.States;

public sealed class AuthenticatingToServerWithDesiredAccountState : ServerConnectionStateBase
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ServerConnectionStateMachine");

    private readonly IDelayService _delayService;
    private readonly IDesiredAccountStorage _desiredAccountStorage;
    private readonly IGuiSettingsStorageUpdater _guiSettingsStorageUpdater;
    private readonly ILoginableCachedAccountRepository _loginableCachedAccountRepository;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    /// <summary>
    /// One token per state instance, shared by the settings update, delays and dispatched retries
    /// so that Exit can stop all of them at once.
    /// </summary>
    private readonly IPrivateCancellationToken _privateCancellationToken;
    /// <summary>
    /// Consulted on every failure; whether it holds a record for the desired account decides the
    /// flag handed to the any-account state.
    /// </summary>
    private readonly IRejectedSharedAccountsService _rejectedSharedAccountsService;
    
    private readonly ITraderAccountFromCacheRemover _traderAccountFromCacheRemover;
    
    private readonly ITradingConnection _tradingConnection;
    private readonly ITradingConnectionDelayProvider _tradingConnectionDelayProvider;

    /// <summary>
    /// Set once in Enter; every attempt, retry and cache removal in this state uses this account.
    /// </summary>
    private ICIdTraderAccount _desiredAccount;

    public AuthenticatingToServerWithDesiredAccountState(
        IServerConnectionStateContext context, 
        ILoginableCachedAccountRepository loginableCachedAccountRepository,
        IDesiredAccountStorage desiredAccountStorage,
        ITradingConnection tradingConnection,
        IGuiSettingsStorageUpdater guiSettingsStorageUpdater,
        ITraderAccountFromCacheRemover traderAccountFromCacheRemover,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory, 
        ITradingConnectionDelayProvider tradingConnectionDelayProvider, 
        IDelayService delayService,
        IRejectedSharedAccountsService rejectedSharedAccountsService) 
        : base(context)
    {
        _loginableCachedAccountRepository = loginableCachedAccountRepository;
        _desiredAccountStorage = desiredAccountStorage;
        _traderAccountFromCacheRemover = traderAccountFromCacheRemover;
        _tradingConnection = tradingConnection;
        _guiSettingsStorageUpdater = guiSettingsStorageUpdater;
        _mainThreadDispatcher = mainThreadDispatcher;
        _tradingConnectionDelayProvider = tradingConnectionDelayProvider;
        _delayService = delayService;
        _rejectedSharedAccountsService = rejectedSharedAccountsService;
        _privateCancellationToken = privateCancellationTokenFactory.Create();
    }

    public override ServerConnectionState ConnectionState => ServerConnectionState.Disconnected;
    public override string Name => nameof(AuthenticatingToServerWithDesiredAccountState);

    public override void Enter()
    {
        // Enter and TryToAuthenticate assert the main thread; the event handlers reach their
        // retries through the dispatcher.
        ThreadAssert.IsMain();

        // FirstOrDefault yields null when no cached account carries the stored ID, which includes
        // an empty repository.
        _desiredAccount = _loginableCachedAccountRepository.Accounts
            .FirstOrDefault(account => account.CtidTraderAccountId == _desiredAccountStorage.DesiredCtidTraderAccountId);
        
        // Returns before subscribing, so no handler is attached for an attempt that never starts.
        if (_desiredAccount is null)
        {
            _logger.Warn($"Previous state for some reason failed to sync desired account with linked accounts.");
            Transition.MoveToDisconnectedState(DisconnectReason.InvalidDesiredAccount);
            return;
        }
        
        _tradingConnection.Authenticated += OnAuthenticated;
        _tradingConnection.Disconnected += OnDisconnected;
        _tradingConnection.AuthenticateFailed += OnAuthFailed;
        _tradingConnection.LegacyAuthenticateFailed += OnLegacyAuthFailed;
        TimeoutTimer.Tick += OnTimeoutElapsed;

        _logger.Info($"{Name}: Connecting timeout timer has been started.");
        TryToAuthenticate();
    }

    /// <summary>
    /// As async void, it is not awaited by Enter, so Enter returns while the settings update is
    /// still running.
    /// </summary>
    private async void TryToAuthenticate()
    {
        ThreadAssert.IsMain();
        
        _logger.Info($"{Name}: {nameof(TryToAuthenticate)} started");
        
        // A cancellation of the settings update is absorbed by HandleCancellation; the check below
        // then stops the attempt.
        await _guiSettingsStorageUpdater
            .ApplyAsync(
                _desiredAccount.BrokerName,
                _privateCancellationToken.PublicToken)
            .HandleCancellation();
        
        _logger.Info($"{Name}: {nameof(TryToAuthenticate)} _guiSettingsStorageUpdater ApplyAsync finished");
        
        if (_privateCancellationToken.IsCanceled || _desiredAccount is null)
        {
            return;
        }

        // The timeout starts only once the settings are applied, so it measures the Authenticate
        // call alone.
        TimeoutTimer.Start();
        _tradingConnection.Authenticate(_desiredAccount);
    }

    private void OnAuthenticated()
    {
        // Storage already holds this account's ID from the lookup in Enter, so only persisting is
        // needed.
        _desiredAccountStorage.PersistDesiredAccount();
        Transition.MoveToAuthenticatedState();
    }

    private void OnAuthFailed(AuthenticationError authenticationError)
    {
        TimeoutTimer.Stop();
        _logger.Info($"{Name}: {nameof(OnAuthFailed)}, {nameof(authenticationError)}: {authenticationError}");

        // Read before the switch and passed on negated: no rejection record for the desired
        // account gives true, an existing record gives false.
        var hasSharedAccountsRejectionRecord = _rejectedSharedAccountsService.ContainsDesiredAccount();

        switch (authenticationError)
        {
            case AuthenticationError.NeedToAuthenticateApplication:
                TryToReauthenticate();
                break;
            // An invalid login keeps both the cache entry and the desired ID and hands over to the
            // any-account state.
            case AuthenticationError.InvalidTraderLogin:
                Transition.MoveToAuthenticatingToServerWithAnyAccountState(!hasSharedAccountsRejectionRecord);
                break;
            // Disabled or broker-mismatched accounts are removed from the cache and end
            // authentication here instead of trying other accounts.
            case AuthenticationError.AccountIsDisabled:
                ClearCache();
                Transition.MoveToDisconnectedState(DisconnectReason.AccountDisabled);
                break;
            case AuthenticationError.BrokerIsNotAvailable:
                ClearCache();
                Transition.MoveToDisconnectedState(DisconnectReason.AccountNotBelongToCurrentBroker);
                break;
            // Unknown and unlisted errors also forget the desired ID before handing over to the
            // any-account state.
            case AuthenticationError.Unknown:
            default:
                ClearCache();
                _desiredAccountStorage.Reset();
                Transition.MoveToAuthenticatingToServerWithAnyAccountState(!hasSharedAccountsRejectionRecord);
                break;
        }
    }

    private void OnLegacyAuthFailed(LegacyAuthenticationError authenticationError)
    {
        TimeoutTimer.Stop();
        _logger.Info($"{Name}: {nameof(OnLegacyAuthFailed)}, {nameof(authenticationError)}: {authenticationError}");

        var hasSharedAccountsRejectionRecord = _rejectedSharedAccountsService.ContainsDesiredAccount();

        switch (authenticationError)
        {
            case LegacyAuthenticationError.NeedToAuthenticateApplication:
                TryToReauthenticate();
                break;
            // Legacy not-found and bad-credential errors drop both the cache entry and the desired
            // ID; the remaining legacy errors hand over while keeping both.
            case LegacyAuthenticationError.TraderLoginNotFound:
            case LegacyAuthenticationError.InvalidCredentials:
                ClearCache();
                _desiredAccountStorage.Reset();
                Transition.MoveToAuthenticatingToServerWithAnyAccountState(!hasSharedAccountsRejectionRecord);
                break;
            case LegacyAuthenticationError.InvalidRedirectPath:
            case LegacyAuthenticationError.InvalidServer:
            case LegacyAuthenticationError.AccountNotAuthorized:
            case LegacyAuthenticationError.Unknown:
            default:
                Transition.MoveToAuthenticatingToServerWithAnyAccountState(!hasSharedAccountsRejectionRecord);
                break;
        }
    }

    private void OnDisconnected(DisconnectReason disconnectReason)
    {
        _logger.Info($"{Name}: {nameof(OnDisconnected)}, {nameof(disconnectReason)}: {disconnectReason}.");
        TimeoutTimer.Stop();

        // No retry for these two reasons; only the timer is stopped.
        if (disconnectReason is DisconnectReason.AccountDisabled or DisconnectReason.AccountNotBelongToCurrentBroker)
        {
            return;
        }

        _logger.Info($"Trying to reauthenticate to the same account");
        _mainThreadDispatcher.ExecuteAsync(async () =>
        {
            if (_privateCancellationToken.IsCanceled)
            {
                return;
            }
            
            // A closed connection waits the provider's delay first; any other reason retries at
            // once.
            if (disconnectReason == DisconnectReason.ConnectionClosed)
            {
                var delay = _tradingConnectionDelayProvider.GetDelayBetweenAttempts();
                await _delayService.Delay(delay, _privateCancellationToken.PublicToken).HandleCancellation();
            }
            
            // Rechecked after the delay because Exit may have run while it was waiting.
            if (_privateCancellationToken.IsCanceled)
            {
                return;
            }
            
            TryToReauthenticate();
        }, Name + ".TryToReauthenticate", DispatcherPriority.Medium, _privateCancellationToken.PublicToken);
    }

    private void OnTimeoutElapsed()
    {
        _logger.Info($"{Name}: Connecting timeout elapsed. Trying to reauthenticate. to the same account");
        TimeoutTimer.Stop();

        // A timeout keeps the same account and retries it through the dispatcher.
        _mainThreadDispatcher.ExecuteAsync(TryToReauthenticate, Name + ".TryToReauthenticate", DispatcherPriority.Medium, _privateCancellationToken.PublicToken);
    }

    private void ClearCache()
    {
        _traderAccountFromCacheRemover.RemoveAccountIfExist(_desiredAccount.CtidTraderAccountId);
    }
    
    /// <summary>
    /// Restarts the timeout and authenticates the desired account again without reapplying GUI
    /// settings.
    /// </summary>
    private void TryToReauthenticate()
    {
        TimeoutTimer.Start();
        _tradingConnection.Authenticate(_desiredAccount);
    }

    public override void Exit()
    {
        // Cancels before detaching so queued retries, delays and a running settings update see the
        // cancellation.
        _privateCancellationToken.Cancel();
        TimeoutTimer.Stop();
        // Unsubscribes every handler Enter attached.
        TimeoutTimer.Tick -= OnTimeoutElapsed;

        _tradingConnection.Authenticated -= OnAuthenticated;
        _tradingConnection.AuthenticateFailed -= OnAuthFailed;
        _tradingConnection.LegacyAuthenticateFailed -= OnLegacyAuthFailed;
        _tradingConnection.Disconnected -= OnDisconnected;
    }
}
