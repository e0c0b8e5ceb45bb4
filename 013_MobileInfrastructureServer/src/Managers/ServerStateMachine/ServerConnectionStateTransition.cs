/*
 * Builds each connection state and announces it through MovedToState; the state machine listens
 * and decides whether to enter, queue or drop it. Every MoveTo method creates a fresh state
 * object. Its constructor gets the dependencies that state needs, read from Lazy fields, so
 * nothing is resolved until the first move. Because each Lazy returns one instance once read, all
 * states built here share the same context, and so the same timeout timer and this same transition
 * object.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Services;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.CId.GuiSettings;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Connections.Server;
using Mobile.Infrastructure.Server.Managers.ServerStateMachine.States;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

[Export(typeof(IServerConnectionStateTransition))]
public class ServerConnectionStateTransition : IServerConnectionStateTransition
{
    /// <summary>
    /// The context's constructor takes this transition object, so the context is held behind Lazy
    /// and first read when a state is built.
    /// </summary>
    private readonly Lazy<IServerConnectionStateContext> _contextLazy;
    private readonly Lazy<IDelayService> _delayServiceLazy;
    private readonly Lazy<IDesiredAccountStorage> _desiredAccountProviderLazy;
    private readonly Lazy<IGuiSettingsStorageUpdater> _guiSettingsStorageUpdaterLazy;
    private readonly Lazy<ILoginableCachedAccountRepository> _loginableCachedAccountRepositoryLazy;
    private readonly Lazy<IMainThreadDispatcher> _mainThreadDispatcherLazy;
    private readonly Lazy<IPrivateCancellationTokenFactory> _privateCancellationTokenFactoryLazy;
    private readonly Lazy<IRejectedSharedAccountsService> _rejectedSharedAccountsServiceLazy;
    private readonly Lazy<IFirstAvailableAccountLoggedInService> _showDialogOnNotDesiredAccountLoggedInServiceLazy;
    private readonly Lazy<ITraderAccountFromCacheRemover> _traderAccountFromCacheRemoverLazy;
    private readonly Lazy<ITradingConnectionDelayProvider> _tradingConnectionDelayProviderLazy;
    private readonly Lazy<ITradingConnection> _tradingConnectionLazy;
    private readonly Lazy<ITradingConnectionProxyProvider> _tradingConnectionProxyProviderLazy;

    /// <summary>
    /// Only stores the lazies; no dependency is resolved during construction.
    /// </summary>
    public ServerConnectionStateTransition(Lazy<IServerConnectionStateContext> contextLazy,
        Lazy<ITradingConnectionProxyProvider> tradingConnectionProxyProviderLazy,
        Lazy<ITradingConnection> tradingConnectionLazy,
        Lazy<ILoginableCachedAccountRepository> loginableCachedAccountRepositoryLazy,
        Lazy<IDesiredAccountStorage> desiredAccountProviderLazy,
        Lazy<IGuiSettingsStorageUpdater> guiSettingsStorageUpdaterLazy,
        Lazy<ITraderAccountFromCacheRemover> traderAccountFromCacheRemoverLazy,
        Lazy<IFirstAvailableAccountLoggedInService> showDialogOnNotDesiredAccountLoggedInServiceLazy,
        Lazy<IMainThreadDispatcher> mainThreadDispatcherLazy,
        Lazy<IPrivateCancellationTokenFactory> privateCancellationTokenFactoryLazy,
        Lazy<ITradingConnectionDelayProvider> tradingConnectionDelayProviderLazy,
        Lazy<IDelayService> delayServiceLazy,
        Lazy<IRejectedSharedAccountsService> rejectedSharedAccountsServiceLazy)
    {
        _contextLazy = contextLazy;
        _tradingConnectionProxyProviderLazy = tradingConnectionProxyProviderLazy;
        _tradingConnectionLazy = tradingConnectionLazy;
        _loginableCachedAccountRepositoryLazy = loginableCachedAccountRepositoryLazy;
        _desiredAccountProviderLazy = desiredAccountProviderLazy;
        _guiSettingsStorageUpdaterLazy = guiSettingsStorageUpdaterLazy;
        _traderAccountFromCacheRemoverLazy = traderAccountFromCacheRemoverLazy;
        _showDialogOnNotDesiredAccountLoggedInServiceLazy = showDialogOnNotDesiredAccountLoggedInServiceLazy;
        _mainThreadDispatcherLazy = mainThreadDispatcherLazy;
        _privateCancellationTokenFactoryLazy = privateCancellationTokenFactoryLazy;
        _tradingConnectionDelayProviderLazy = tradingConnectionDelayProviderLazy;
        _delayServiceLazy = delayServiceLazy;

        _rejectedSharedAccountsServiceLazy = rejectedSharedAccountsServiceLazy;
    }

    public event Action<IServerConnectionState> MovedToState;

    /// <summary>
    /// The reason is carried on the state and read by the machine: AuthenticationException and
    /// UnknownTraderAccount stop the queue replay, and AuthenticationTimeout raises
    /// AuthenticationTimeoutNeedReconnection.
    /// </summary>
    public void MoveToDisconnectedState(DisconnectReason disconnectReason)
    {
        var serverDisconnectedState = new ServerDisconnectedState(
            disconnectReason,
            _contextLazy.Value,
            _loginableCachedAccountRepositoryLazy.Value,
            _desiredAccountProviderLazy.Value,
            _rejectedSharedAccountsServiceLazy.Value);
        MoveTo(serverDisconnectedState);
    }

    public void MoveToAuthenticatedState()
    {
        // Entering this state makes the machine raise Authenticated, which the connection manager
        // turns into IsReady being true.
        var authenticatedState = new ServerAuthenticatedState(
            _contextLazy.Value,
            _tradingConnectionLazy.Value,
            _tradingConnectionProxyProviderLazy.Value);

        MoveTo(authenticatedState);
    }

    public void MoveToAuthenticatingToServerWithDesiredAccountState()
    {
        // Takes the same dependencies as the any-account state plus the rejected shared accounts
        // service, and has no showDialog flag.
        var authenticatingToServerWithDesiredAccountState =
            new AuthenticatingToServerWithDesiredAccountState(
                _contextLazy.Value,
                _loginableCachedAccountRepositoryLazy.Value,
                _desiredAccountProviderLazy.Value,
                _tradingConnectionLazy.Value,
                _guiSettingsStorageUpdaterLazy.Value,
                _traderAccountFromCacheRemoverLazy.Value,
                _mainThreadDispatcherLazy.Value,
                _privateCancellationTokenFactoryLazy.Value,
                _tradingConnectionDelayProviderLazy.Value,
                _delayServiceLazy.Value,
                _rejectedSharedAccountsServiceLazy.Value);

        MoveTo(authenticatingToServerWithDesiredAccountState);
    }

    public void MoveToAuthenticatingToServerWithAnyAccountState(bool showDialog)
    {
        // showDialog is passed through unchanged as the first constructor argument.
        var authenticatingToServerWithAnyAccountState = new AuthenticatingToServerWithAnyAccountState(
            showDialog, _contextLazy.Value,
            _loginableCachedAccountRepositoryLazy.Value,
            _desiredAccountProviderLazy.Value,
            _tradingConnectionLazy.Value,
            _guiSettingsStorageUpdaterLazy.Value,
            _traderAccountFromCacheRemoverLazy.Value,
            _mainThreadDispatcherLazy.Value,
            _privateCancellationTokenFactoryLazy.Value,
            _tradingConnectionDelayProviderLazy.Value,
            _delayServiceLazy.Value);

        MoveTo(authenticatingToServerWithAnyAccountState);
    }

    public void MoveToShowAnotherAccountDialogState()
    {
        // The state is built with only the context and the service held in
        // _showDialogOnNotDesiredAccountLoggedInServiceLazy.
        var showWarningFirstAvailableAccountLoggedInState =
            new ShowWarningFirstAvailableAccountLoggedInState(
                _contextLazy.Value,
                _showDialogOnNotDesiredAccountLoggedInServiceLazy.Value);

        MoveTo(showWarningFirstAvailableAccountLoggedInState);
    }

    private void MoveTo(IServerConnectionState nextState)
    {
        // With no subscriber, the new state object is built and then dropped without being
        // entered.
        MovedToState?.Raise(nextState);
    }
}
