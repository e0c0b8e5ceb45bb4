/*
 * Callers drive one connection through commands and follow its lifecycle, its arriving responses
 * or events, and its pipeline failures through events. These events are declared nullable, so they
 * may have no subscribers. State gives the current connection state, and each SendRequest returns
 * an IServerRequest handle for the request it sent.
 */
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.PipelineManagement;

/// <summary>
/// Owns the pipeline of one connection: connects, sends requests and raises what arrives.
/// </summary>
public interface IPipelineManager {
    PipelineConnectionState State { get; }

    event Action<ReceivedResponseOrEventPipelineMessage>? PipelineMessageReceived;
    event Action? Authenticated;
    event Action<ConnectionEndPoint>? Connected;
    event Action<ConnectionEndPoint>? Connecting;
    event Action<DisconnectReason>? Disconnected;
    event Action<PipelineFailureMessage>? PipelineFailureMessageReceived;

    void Connect(ConnectToEndPointMessage connectToEndPointMessage);

    void Disconnect(DisconnectReason disconnectReason);

    void SendMessage(IOutboundPipelineMessage message);

    IServerRequest SendRequest(object request);

    IServerRequest SendRequest(object request, string customMessageId);
}
