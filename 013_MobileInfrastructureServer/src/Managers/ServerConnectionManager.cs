/*
 * Gives the rest of the app one entry point to the trading server: it forwards sends, callback
 * registration, account and endpoint reads and disconnects to a lazily created trading connection,
 * and it tracks readiness from the connection state machine. When the state machine reports
 * authenticated, IsReady becomes true and Authenticated is raised with the current trader account.
 * When it reports a disconnect, IsReady becomes false and Disconnected is raised. Every send path
 * first checks the main thread, runs the test request validator and then the readiness check
 * before the request reaches the connection. Promise-based and task-based sends wrap the same
 * connection, through a promise object or an adapter built around this manager.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Disposables;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Connection.Promises;
using Mobile.Connection.Translators;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Promises;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Managers.ServerStateMachine;
using Mobile.Infrastructure.Server.TestInstrumentation;

namespace Mobile.Infrastructure.Server.Managers;

/// <summary>
/// The one class is registered under four interfaces, so consumers of any of them share this
/// instance and its IsReady flag.
/// </summary>
[Export(
    typeof(IServerConnectionManager),
    typeof(ICurrentTraderAccountProvider),
    typeof(IServerCommunicator),
    typeof(IServerConnectionStatusProvider))]
public class ServerConnectionManager : ReadyStatusProviderBase, IServerConnectionManager
{
    private readonly IServerConnectionStateMachine _connectionStateMachine;
    private readonly IRequestAsTaskSenderWithTimeout _requestAsTaskSender;
    private readonly IServerErrorTranslator _serverErrorTranslator;
    /// <summary>
    /// Held behind Lazy, so building the manager does not create the trading connection; the first
    /// member that reads Value creates it, and later reads return that same instance.
    /// </summary>
    private readonly Lazy<ITradingConnection> _tradingConnectionLazy;

    public ServerConnectionManager(
        Lazy<ITradingConnection> tradingConnectionLazy,
        IServerConnectionStateMachine serverConnectionStateMachine,
        IServerErrorTranslator serverErrorTranslator,
        IRequestAsTaskSenderAdapterFactory requestAsTaskSenderAdapterFactory)
    {
        // Most public members repeat this main-thread assertion, but CurrentOrLastTraderAccount,
        // Disconnect, DisconnectByTimeout and Restart do not.
        ThreadAssert.IsMain();

        _serverErrorTranslator = serverErrorTranslator;
        _tradingConnectionLazy = tradingConnectionLazy;

        _connectionStateMachine = serverConnectionStateMachine;

        // These subscriptions are what make IsReady follow the state machine; the timeout event is
        // only relayed and leaves IsReady unchanged.
        _connectionStateMachine.Authenticated += OnAuthenticated;
        _connectionStateMachine.Disconnected += OnDisconnected;
        _connectionStateMachine.AuthenticationTimeoutNeedReconnection += OnAuthenticationTimeoutNeedReconnection;

        // The adapter is built around this manager itself, and SendRequestAsTask delegates to it
        // after its own checks.
        _requestAsTaskSender = requestAsTaskSenderAdapterFactory.Create(this);
    }

    public ICIdTraderAccount CurrentTraderAccount
    {
        get
        {
            ThreadAssert.IsMain();
            return _tradingConnectionLazy.Value.CurrentCIdTraderAccount;
        }
    }

    public Mobile.Connection.Connection.ConnectionEndPoint EndPoint
    {
        get
        {
            ThreadAssert.IsMain();
            return _tradingConnectionLazy.Value.ConnectedEndPoint;
        }
    }

    public IServerRequest SendRequest(object request)
    {
        ThreadAssert.IsMain();
        TestToolsRequestValidator.VerifyCServerRequest(request);

        // AssertIsReady is the extension in ServerConnectionManagerExtensions; it logs when
        // IsReady is false, and the request is then forwarded by the next line.
        this.AssertIsReady(request);

        return _tradingConnectionLazy.Value.SendRequest(request);
    }

    public IServerRequest SendExternalRequest(
        object request,
        string clientMessageId)
    {
        ThreadAssert.IsMain();
        TestToolsRequestValidator.VerifyCServerRequest(request);

        this.AssertIsReady(request);

        return _tradingConnectionLazy.Value.SendExternalRequest(request, clientMessageId);
    }

    public void SendRequestWithoutSubscription(object request)
    {
        ThreadAssert.IsMain();
        TestToolsRequestValidator.VerifyCServerRequest(request);

        this.AssertIsReady(request);

        _tradingConnectionLazy.Value.SendRequestWithoutSubscription(request);
    }

    public IDisposable RegisterCallback<TEvent>(Action<TEvent, string> callback)
    {
        ThreadAssert.IsMain();
        _tradingConnectionLazy.Value.RegisterCallback(callback);
        // Disposing the returned object calls UnregisterCallback with the same delegate, so a
        // registration can be ended by disposing it.
        return new RelayDisposable(() => UnregisterCallback(callback));
    }

    public void UnregisterCallback<TResponse>(Action<TResponse, string> callback)
    {
        ThreadAssert.IsMain();
        _tradingConnectionLazy.Value.UnregisterCallback(callback);
    }

    public IPromise<PromiseResultWithResponse> SendRequestAsPromise(
        object request,
        CancellationToken? cancellationToken = null)
    {
        ThreadAssert.IsMain();
        TestToolsRequestValidator.VerifyCServerRequest(request);

        this.AssertIsReady(request);

        // SendRequest repeats the validation and readiness check and sends the request at once;
        // the promise then wraps the live request, the error translator, a factory for a plain
        // ServerConnectionError and the optional token.
        return new SendRequestPromise(
            SendRequest(request),
            _serverErrorTranslator,
            () => new Mobile.Connection.Connection.ServerConnectionError(),
            cancellationToken);
    }

    public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(
        object request,
        CancellationToken cancellationToken) where TResponse : class
    {
        ThreadAssert.IsMain();
        TestToolsRequestValidator.VerifyCServerRequest(request);

        this.AssertIsReady(request);

        return _requestAsTaskSender.SendRequestAsTask<TResponse>(request, cancellationToken);
    }

    public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(
        object request,
        IPublicCancellationToken cancellationToken) where TResponse : class
    {
        // Unwraps the public token to its SystemThreadingToken and uses the overload above, so all
        // checks stay the same.
        return SendRequestAsTask<TResponse>(request, cancellationToken.SystemThreadingToken);
    }

    public ICIdTraderAccount CurrentOrLastTraderAccount => _tradingConnectionLazy.Value.CurrentOrLastCIdTraderAccount;

    /// <summary>
    /// The explicit interface member returns the same value as the public property, including its
    /// main-thread assertion.
    /// </summary>
    ICIdTraderAccount ICurrentTraderAccountProvider.CurrentTraderAccount => CurrentTraderAccount;

    public event Action<AuthenticatedArgs> Authenticated;
    public event Action<DisconnectReason> Disconnected;
    public event Action AuthenticationTimeoutNeedReconnection;

    /// <summary>
    /// Disconnect and DisconnectByTimeout act on the trading connection directly, not on the state
    /// machine; DisconnectByTimeout is the same call with DisconnectReason.Timeout.
    /// </summary>
    public void Disconnect(DisconnectReason disconnectReason)
    {
        _tradingConnectionLazy.Value.Disconnect(disconnectReason);
    }

    public void Restart()
    {
        // Restart goes through the state machine instead, which requests a forced move to the
        // disconnected state.
        _connectionStateMachine.Restart();
    }

    public ServerConnectionState State
    {
        get
        {
            ThreadAssert.IsMain();
            return _connectionStateMachine.ConnectionState;
        }
    }

    public event Action CurrentTraderAccountChanged
    {
        // The accessors forward to the trading connection's own event, so subscribing creates that
        // connection if the Lazy has not been read yet, and handlers are stored there.
        add => _tradingConnectionLazy.Value.CurrentCIdTraderAccountChanged += value;
        remove => _tradingConnectionLazy.Value.CurrentCIdTraderAccountChanged -= value;
    }

    private void OnAuthenticationTimeoutNeedReconnection()
    {
        AuthenticationTimeoutNeedReconnection?.Raise();
    }

    public void DisconnectByTimeout()
    {
        _tradingConnectionLazy.Value.Disconnect(DisconnectReason.Timeout);
    }

    private void OnDisconnected(DisconnectReason disconnectReason)
    {
        _logger.Info($"OnDisconnected disconnectReason: {disconnectReason}");

        // IsReady is cleared before raising, so any Disconnected handler that sends a request goes
        // through the readiness logging.
        IsReady = false;
        Disconnected.Raise(disconnectReason);
    }

    private void OnAuthenticated()
    {
        _logger.Info($"{nameof(ServerConnectionManager)}.{nameof(OnAuthenticated)}");

        // The account is read from the trading connection when the state machine reports the
        // authenticated state.
        var authenticatedArgs = new AuthenticatedArgs(CurrentTraderAccount);

        // IsReady is set before raising, so Authenticated handlers can send requests without the
        // readiness check logging an error.
        IsReady = true;
        Authenticated.Raise(authenticatedArgs);
    }

    public void Dispose()
    {
        ThreadAssert.IsMain();

        // Disposes the state machine, then detaches the handlers; the trading connection is not
        // disposed here.
        _connectionStateMachine.Dispose();
        _connectionStateMachine.Authenticated -= OnAuthenticated;
        _connectionStateMachine.Disconnected -= OnDisconnected;
        _connectionStateMachine.AuthenticationTimeoutNeedReconnection -= OnAuthenticationTimeoutNeedReconnection;
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger($"{nameof(ServerConnectionManager)}");
}
