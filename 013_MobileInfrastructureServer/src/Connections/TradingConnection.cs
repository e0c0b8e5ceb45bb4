/*
 * Runs the trading connection over one pipeline manager, whose events are wired in the constructor
 * and unwired in Dispose. Authenticate refreshes the proxies and drops the old pipeline silently;
 * then endpoints are tried one by one until OnConnected can send the sign-in. The _attempt counter
 * lets an awaited proxy refresh or a sign-in reply from a superseded Authenticate, or from one cut
 * off by Disconnect, be ignored. The _disconnectSilently flag makes the next Disconnected event
 * keep the account and stay unreported. Every received message is handed to the response
 * publisher.
 */
using System;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Disposables;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Connection.Connection;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.PipelineFactories;
using Mobile.Connection.Connection.PipelineManagement;
using Mobile.Connection.Connection.Services;
using Mobile.Connection.Extensions;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.Server;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Connections;

/// <summary>
/// The connection to the trading server. Authenticate picks the proxies of the account's
/// environment, connects to the first one that answers and signs in with the account's trader
/// token (ProtoCSv1TraderAuthTokenReq, answered by ProtoCSv1TraderAuthTokenRes). A proxy that
/// fails before the sign-in is marked failed and the next one is tried.
/// </summary>
[Export(InstanceKind.Single, typeof(ITradingConnection))]
public class TradingConnection : ITradingConnection, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TradingConnection));

    private readonly IApplicationTypeStringProvider _applicationTypeStringProvider;
    private readonly IHeartbeatService _heartbeatService;
    private readonly IPipelineManager _pipelineManager;
    private readonly ITradingConnectionProxyProvider _proxyProvider;
    private readonly IResponsePublisher _responsePublisher;

    /// <summary>
    /// Non-null only while a sign-in is pending; OnConnected sends a sign-in only when it is set,
    /// and failure handling uses it to tell a failure before sign-in from one after it.
    /// </summary>
    private ICIdTraderAccount _accountToAuthenticate;
    /// <summary>
    /// Never cleared, so failure handling also checks _accountToAuthenticate before treating a
    /// failure as a failed proxy.
    /// </summary>
    private ConnectionEndPoint _connectingEndPoint;
    private ICIdTraderAccount _currentCIdTraderAccount;
    /// <summary>
    /// Consumed by the next OnDisconnected, which resets it.
    /// </summary>
    private bool _disconnectSilently;
    /// <summary>
    /// Raised by every Authenticate and Disconnect; a continuation that captured an older value
    /// returns without acting.
    /// </summary>
    private int _attempt;

    public TradingConnection(IPipelineManagerFactory<ITradingPipelineFactory> pipelineManagerFactory,
        Func<IPipelineManager, IHeartbeatService> heartbeatServiceFactory, IResponsePublisher responsePublisher,
        ITradingConnectionProxyProvider proxyProvider, IApplicationTypeStringProvider applicationTypeStringProvider)
    {
        _responsePublisher = responsePublisher;
        _proxyProvider = proxyProvider;
        _applicationTypeStringProvider = applicationTypeStringProvider;
        _pipelineManager = pipelineManagerFactory.Create(nameof(TradingConnection));
        // The heartbeat runs over this same pipeline manager; it is started on every connect and
        // stopped on every disconnect.
        _heartbeatService = heartbeatServiceFactory(_pipelineManager);
        _pipelineManager.Connected += OnConnected;
        _pipelineManager.Disconnected += OnDisconnected;
        _pipelineManager.PipelineMessageReceived += OnPipelineMessageReceived;
        _pipelineManager.PipelineFailureMessageReceived += OnPipelineFailureMessageReceived;
    }

    public ConnectionEndPoint ConnectedEndPoint { get; private set; }

    public ICIdTraderAccount CurrentCIdTraderAccount
    {
        get => _currentCIdTraderAccount;
        private set
        {
            // Assigning the account that is already current raises no change event.
            if (ReferenceEquals(_currentCIdTraderAccount, value))
            {
                return;
            }

            _currentCIdTraderAccount = value;
            // Null is never copied, so CurrentOrLastCIdTraderAccount still holds the last account
            // after a disconnect.
            if (value != null)
            {
                CurrentOrLastCIdTraderAccount = value;
            }

            CurrentCIdTraderAccountChanged.Raise();
        }
    }

    public ICIdTraderAccount CurrentOrLastCIdTraderAccount { get; private set; }

    public event Action CurrentCIdTraderAccountChanged;
    public event Action Authenticated;
    public event Action<DisconnectReason> Disconnected;
    public event Action<AuthenticationError> AuthenticateFailed;
    public event Action<LegacyAuthenticationError> LegacyAuthenticateFailed;

    public async void Authenticate(ICIdTraderAccount cIdTraderAccount)
    {
        ThreadAssert.IsMain();
        _logger.Info($"Authenticate {cIdTraderAccount.CtidTraderAccountId} in {cIdTraderAccount.Environment}");
        var attempt = ++_attempt;
        _accountToAuthenticate = cIdTraderAccount;
        // Clearing the account first raises CurrentCIdTraderAccountChanged before any reconnect
        // starts.
        CurrentCIdTraderAccount = null;
        // The Disconnected event of the old pipeline then neither clears state nor reaches
        // listeners.
        DisconnectSilently();

        if (!_proxyProvider.Update(cIdTraderAccount.Environment))
        {
            await _proxyProvider.UpdateAsync(cIdTraderAccount.Environment, Core.Tools.Cancellation.PublicCancellationToken.None);
            // Example: Authenticate(A) takes attempt 1 and awaits UpdateAsync; Authenticate(B)
            // then takes attempt 2, so A's continuation sees 1 != 2 and does not connect.
            if (attempt != _attempt)
            {
                return;
            }
        }

        ConnectToNextEndPoint();
    }

    public void Disconnect(DisconnectReason disconnectReason)
    {
        ThreadAssert.IsMain();
        _logger.Info($"Disconnect with reason {disconnectReason}");
        // Raising the attempt makes an awaited proxy refresh or a pending sign-in reply from an
        // earlier Authenticate be ignored.
        _attempt++;
        // With no account pending, a later connect sends no sign-in, and a pipeline failure
        // disconnects instead of trying the next proxy.
        _accountToAuthenticate = null;
        _pipelineManager.Disconnect(disconnectReason);
    }

    public IServerRequest SendRequest(object request)
    {
        ThreadAssert.IsMain();
        return _pipelineManager.SendRequest(request);
    }

    public IServerRequest SendExternalRequest(object request, string clientMessageId)
    {
        ThreadAssert.IsMain();
        return _pipelineManager.SendRequest(request, clientMessageId);
    }

    public void SendRequestWithoutSubscription(object request)
    {
        ThreadAssert.IsMain();
        // The returned request is dropped, so its completion is never observed.
        _pipelineManager.SendRequest(request);
    }

    public IDisposable RegisterCallback<TResponse>(Action<TResponse, string> handler)
    {
        ThreadAssert.IsMain();
        _responsePublisher.RegisterCallback(handler);
        // Disposing the returned handle unregisters this same handler instance.
        return new RelayDisposable(() => UnregisterCallback(handler));
    }

    public void UnregisterCallback<TResponse>(Action<TResponse, string> callback)
    {
        ThreadAssert.IsMain();
        _responsePublisher.UnregisterCallback(callback);
    }

    public void Dispose()
    {
        // Unhooking these handlers stops later pipeline events from reaching this instance.
        _pipelineManager.Connected -= OnConnected;
        _pipelineManager.Disconnected -= OnDisconnected;
        _pipelineManager.PipelineMessageReceived -= OnPipelineMessageReceived;
        _pipelineManager.PipelineFailureMessageReceived -= OnPipelineFailureMessageReceived;
        _heartbeatService.Stop();
    }

    /// <summary>
    /// Drops the pipeline without reporting it; a pipeline whose connect failed still has to go before the next one.
    /// </summary>
    private void DisconnectSilently()
    {
        _disconnectSilently = true;
        _pipelineManager.Disconnect(DisconnectReason.Manually);
    }

    private void ConnectToNextEndPoint()
    {
        // A null endpoint means every proxy has been tried.
        var endPoint = _proxyProvider.GetNextEndpoint();
        if (endPoint == null)
        {
            _logger.Info("No trading proxy left to try");
            _accountToAuthenticate = null;
            // Raised here rather than through OnDisconnected; the current account was already
            // cleared by Authenticate.
            Disconnected.Raise(DisconnectReason.TradingConnectionTriedAllEndpointsAndFailed);
            return;
        }

        // Remembered so a failure before sign-in can mark this endpoint as failed.
        _connectingEndPoint = endPoint;
        _logger.Info($"Connecting to {endPoint}");
        _pipelineManager.Connect(new ConnectToEndPointMessage(endPoint, null));
    }

    private void OnConnected(ConnectionEndPoint endPoint)
    {
        // The heartbeat starts on every connect, even when no account is waiting to sign in.
        _heartbeatService.Start();
        // Captured so the reply is reported against this account even if _accountToAuthenticate
        // changes before it arrives.
        var account = _accountToAuthenticate;
        if (account == null)
        {
            return;
        }

        // No symbol subscriptions are requested at sign-in.
        var request = new ProtoCSv1TraderAuthTokenReq
        {
            Token = account.TraderToken,
            PlantId = account.PlantId,
            Environment = account.Environment,
            ApplicationType = _applicationTypeStringProvider.ApplicationType,
            SubscribedToSymbolId = Array.Empty<long>(),
        };
        // OnAuthResponse compares this value with _attempt and drops the reply if Authenticate or
        // Disconnect ran in between.
        var attempt = _attempt;
        _pipelineManager.SendRequest(request).Complete += args => OnAuthResponse(args, account, endPoint, attempt);
    }

    private void OnAuthResponse(OperationResultArgs args, ICIdTraderAccount account, ConnectionEndPoint endPoint, int attempt)
    {
        if (attempt != _attempt)
        {
            return;
        }

        // From here on a pipeline failure no longer counts as a failure before sign-in, so it
        // disconnects instead of moving to the next proxy.
        _accountToAuthenticate = null;
        // Success needs both the success flag and the exact response type; anything else goes to
        // the error switch.
        if (args.Succeed && args.Response is ProtoCSv1TraderAuthTokenRes)
        {
            _logger.Info($"Authenticated to {endPoint} with account {account.CtidTraderAccountId}");
            // The endpoint and account are set, raising CurrentCIdTraderAccountChanged, before
            // Authenticated is raised, so its handlers see the new state.
            ConnectedEndPoint = endPoint;
            _proxyProvider.MarkConnected(endPoint);
            CurrentCIdTraderAccount = account;
            Authenticated.Raise();
            return;
        }

        // Trader auth errors are checked before the general error interface, so a response that
        // implements both raises only LegacyAuthenticateFailed.
        switch (args.Response)
        {
            case IProtoTraderAuthErrorResponse traderAuthError:
                LegacyAuthenticateFailed.Raise(traderAuthError.ToLegacyAuthenticationResult());
                break;
            case IErrorResponse errorResponse:
                AuthenticateFailed.Raise(errorResponse.ToAuthenticationResult());
                break;
            default:
                AuthenticateFailed.Raise(AuthenticationError.Failed);
                break;
        }
    }

    private void OnPipelineMessageReceived(ReceivedResponseOrEventPipelineMessage message)
    {
        _responsePublisher.PublishResponse(message.ResponseOrEvent, message.CmdId);
    }

    /// <summary>
    /// Before the sign-in the proxy counts as failed and the next one is tried; after it the
    /// connection is dropped.
    /// </summary>
    private void OnPipelineFailureMessageReceived(PipelineFailureMessage failure)
    {
        // Example: connecting to P1 fails while account A is pending, so P1 is marked failed, the
        // pipeline is dropped silently and P2 is tried; once A is signed in, the same failure
        // disconnects with Error.
        if (_accountToAuthenticate != null && _connectingEndPoint != null)
        {
            _proxyProvider.MarkFailed(_connectingEndPoint);
            DisconnectSilently();
            ConnectToNextEndPoint();
            return;
        }

        _pipelineManager.Disconnect(DisconnectReason.Error);
    }

    private void OnDisconnected(DisconnectReason disconnectReason)
    {
        // These run on every disconnect, silent or not.
        _heartbeatService.Stop();
        ConnectedEndPoint = null;
        if (_disconnectSilently)
        {
            _disconnectSilently = false;
            return;
        }

        // Clearing the account raises CurrentCIdTraderAccountChanged before Disconnected.
        CurrentCIdTraderAccount = null;
        Disconnected.Raise(disconnectReason);
    }
}
