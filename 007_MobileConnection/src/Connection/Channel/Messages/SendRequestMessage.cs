namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// A request object to be sent, with the client message id that its response will carry. Pings
/// and heartbeats have no id.
/// </summary>
public sealed class SendRequestMessage : IOutboundPipelineMessage
{
    public SendRequestMessage(object protoRequest, string cmdId = null)
    {
        ProtoRequest = protoRequest;
        CmdId = cmdId;
    }

    public object ProtoRequest { get; }

    public string CmdId { get; }

    public override string ToString()
    {
        return $"{nameof(SendRequestMessage)} #{CmdId}: {ProtoRequest?.GetType().Name}";
    }
}
