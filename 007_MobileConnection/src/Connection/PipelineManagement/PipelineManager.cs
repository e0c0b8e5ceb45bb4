/*
 * Drives one connection pipeline through its life: Connect builds a fresh final inbound handler
 * and pipeline, subscribes to the handler's messages and sends the connect request, while
 * Disconnect detaches, sends a disconnect message and drops both. Outbound traffic goes through
 * SendMessage and SendRequest, which send nothing, and in SendRequest's case return a disconnected
 * request object, while no pipeline exists. Inbound messages reach handlers registered on the
 * final handler, which update State and re-raise them as this class's events. Only Disconnect
 * clears the pipeline, so it must run before Connect can be called again.
 */
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.PipelineFactories;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Connection.Pipelines.Logger;
using Mobile.Connection.Connection.ServerRequests;
using Mobile.Connection.Handlers.Inbound;
using Mobile.Connection.Maintenance;
using Mobile.Domain.Connection;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;

namespace Mobile.Connection.Connection.PipelineManagement;

[Export(typeof(IPipelineManager), InstanceKind.SingleInstancePerApplication)]
public class PipelineManager : IPipelineManager {
    private readonly ICommandIdGenerator _cmdIdGenerator;
    private readonly Func<IFinalInboundHandler> _finalInboundStreamHandlerFactory;
    private readonly LoggerFactory _loggerFactory;
    private readonly IMaintenanceErrorResponseEventSource _maintenanceErrorResponseEventSource;

    private readonly IPipelineFactory _pipelineFactory;
    private readonly INetworkActivityLogger _networkActivityLogger;
    private readonly IServerRequestFactory _serverRequestFactory;
    /// <summary>
    /// Set together in Connect and cleared together in Disconnect, so a non-null _pipeline implies
    /// a non-null _finalHandler, which the null-forgiving uses in SendRequest rely on.
    /// </summary>
    private IFinalInboundHandler? _finalHandler;
    private IPipeline? _pipeline;

    public PipelineManager(
        LoggerFactory loggerFactory,
        IPipelineFactory pipelineFactory,
        Func<IFinalInboundHandler> finalInboundStreamHandlerFactory,
        ICommandIdGenerator cmdIdGenerator,
        IServerRequestFactory serverRequestFactory,
        IMaintenanceModeExitEventSource maintenanceModeExitEventSource,
        IMaintenanceErrorResponseEventSource maintenanceErrorResponseEventSource,
        INetworkActivityLogger networkActivityLogger) {
        _loggerFactory = loggerFactory;
        _pipelineFactory = pipelineFactory;
        _finalInboundStreamHandlerFactory = finalInboundStreamHandlerFactory;
        _cmdIdGenerator = cmdIdGenerator;
        _serverRequestFactory = serverRequestFactory;
        _maintenanceErrorResponseEventSource = maintenanceErrorResponseEventSource;
        _networkActivityLogger = networkActivityLogger;
    }

    /// <summary>
    /// Starts at the enum's default value; inbound messages set Connected and Authenticated, and
    /// only Disconnect sets Disconnected, since an unexpected DisconnectedMessage leaves it
    /// unchanged.
    /// </summary>
    public PipelineConnectionState State { get; private set; }

    public event Action<ReceivedResponseOrEventPipelineMessage>? PipelineMessageReceived;
    public event Action? Authenticated;
    public event Action<ConnectionEndPoint>? Connected;
    public event Action<ConnectionEndPoint>? Connecting;

    public event Action<DisconnectReason>? Disconnected;

    public event Action<PipelineFailureMessage>? PipelineFailureMessageReceived;

    public void Connect(ConnectToEndPointMessage connectToEndPointMessage) {
        // An unexpected disconnect raises Disconnected but leaves _pipeline assigned, so this
        // throws until Disconnect has run.
        if (_pipeline is not null) {
            throw new InvalidOperationException("Already initialized");
        }

        _finalHandler = _finalInboundStreamHandlerFactory();
        // The handlers are attached before the pipeline is created, so they are already in place
        // when the pipeline, which receives this handler, starts delivering messages to it.
        SubscribeToMessages(_finalHandler);

        _loggerFactory.IncrementVersion();
        _pipeline = _pipelineFactory.Create(_finalHandler, _loggerFactory);

        Connecting?.Raise(connectToEndPointMessage.RemoteEndPoint);

        // Sent only after _pipeline is assigned, because SendMessage silently drops messages while
        // it is null.
        SendMessage(connectToEndPointMessage);
    }

    public void Disconnect(DisconnectReason disconnectReason) {
        // Also works when never connected: the null checks leave only the state change, the log
        // entry and the Disconnected event.
        State = PipelineConnectionState.Disconnected;

        if (_finalHandler is not null) {
            // Detaching before the DisconnectMessage goes out stops a resulting
            // DisconnectedMessage from reaching OnDisconnectedMessage and raising Disconnected a
            // second time as UnexpectedDisconnect.
            UnsubscribeFromMessages(_finalHandler);
        }

        _pipeline?.SendOutboundStream(new DisconnectMessage());

        _finalHandler = null;
        _pipeline = null;

        _loggerFactory.GetRootLogger().Info("Pipeline Disposed. Reason: " + disconnectReason);
        Disconnected?.Raise(disconnectReason);
    }

    public void SendMessage(IOutboundPipelineMessage message) {
        _pipeline?.SendOutboundStream(message);
    }

    public IServerRequest SendRequest(object request) {
        if (_pipeline is null) {
            return _serverRequestFactory.CreateDisconnectedServerRequest();
        }

        // Ping requests carry no command id, so their server request is created with a null id;
        // every other request takes the next id from the generator.
        var cmdId = request is ProtoProxyPingReq ? null : _cmdIdGenerator.GetNext();
        SendMessage(new SendRequestMessage(request, cmdId));

        return _serverRequestFactory.CreateServerRequest(cmdId, _finalHandler!);
    }

    public IServerRequest SendRequest(object request, string customMessageId) {
        // A null or empty custom id falls back to a generated one through the other overload.
        if (string.IsNullOrEmpty(customMessageId)) {
            return SendRequest(request);
        }

        if (_pipeline is null) {
            return _serverRequestFactory.CreateDisconnectedServerRequest();
        }

        SendMessage(new SendRequestMessage(request, customMessageId));

        return _serverRequestFactory.CreateServerRequest(customMessageId, _finalHandler!);
    }

    /// <summary>
    /// Virtual, like its counterpart below; an override must detach exactly what it attaches, since
    /// Disconnect relies on unsubscribing to silence the old handler.
    /// </summary>
    protected virtual void SubscribeToMessages(IFinalInboundHandler finalHandler) {
        finalHandler.On<AuthenticatedMessage>().Received += OnAuthenticatedMessage;
        finalHandler.On<PipelineFailureMessage>().Received += OnPipelineFailureMessage;
        finalHandler.On<ReceivedResponseOrEventPipelineMessage>().Received += OnPipelineMessageReceived;
        finalHandler.On<ConnectedMessage>().Received += OnConnectedMessage;
        finalHandler.On<DisconnectedMessage>().Received += OnDisconnectedMessage;
    }

    protected virtual void UnsubscribeFromMessages(IFinalInboundHandler finalHandler) {
        finalHandler.On<AuthenticatedMessage>().Received -= OnAuthenticatedMessage;
        finalHandler.On<PipelineFailureMessage>().Received -= OnPipelineFailureMessage;
        finalHandler.On<ReceivedResponseOrEventPipelineMessage>().Received -= OnPipelineMessageReceived;
        finalHandler.On<ConnectedMessage>().Received -= OnConnectedMessage;
        finalHandler.On<DisconnectedMessage>().Received -= OnDisconnectedMessage;
    }

    private void OnAuthenticatedMessage(AuthenticatedMessage authenticatedMessage) {
        State = PipelineConnectionState.Authenticated;
        Authenticated?.Raise();
    }

    private void OnPipelineFailureMessage(PipelineFailureMessage pipelineFailureMessage) {
        PipelineFailureMessageReceived?.Raise(pipelineFailureMessage);
    }

    private void OnPipelineMessageReceived(
        ReceivedResponseOrEventPipelineMessage responseOrEventPipelineMessage) {
        _networkActivityLogger.LogPipelineInboundMessage(
            responseOrEventPipelineMessage,
            _loggerFactory.GetRootLogger().Name);

        // The network log call above runs before this main-thread assertion, and
        // PipelineMessageReceived listeners run after it.
        ThreadAssert.IsMain();
        PipelineMessageReceived?.Raise(responseOrEventPipelineMessage);

        // Runs after the public event, so subscribers see the message first; only payloads
        // implementing IErrorResponse pass their error code on to the maintenance event source.
        TryRaiseErrorResponseEvent(responseOrEventPipelineMessage);
    }

    private void TryRaiseErrorResponseEvent(ReceivedResponseOrEventPipelineMessage orEventPipelineMessage) {
        if (orEventPipelineMessage.ResponseOrEvent is IErrorResponse errorResponse) {
            _maintenanceErrorResponseEventSource.RaiseMaintenanceErrorResponseReceivedIfNeeded(errorResponse.ErrorCode);
        }
    }

    private void OnConnectedMessage(ConnectedMessage connectedMessage) {
        State = PipelineConnectionState.Connected;
        Connected?.Raise(connectedMessage.RemoteEndPoint);
    }

    private void OnDisconnectedMessage(DisconnectedMessage disconnectedMessage) {
        // Leaves State, the subscriptions and the pipeline as they are; Disconnect is what resets
        // them.
        Disconnected?.Raise(DisconnectReason.UnexpectedDisconnect);
    }
}
