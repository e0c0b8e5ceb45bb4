namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// A decoded response or event. CmdId is the client message id of the request it answers, or
/// null for events.
/// </summary>
public sealed class ReceivedResponseOrEventPipelineMessage : IInboundPipelineMessage
{
    public ReceivedResponseOrEventPipelineMessage(object responseOrEvent, string cmdId = null)
    {
        ResponseOrEvent = responseOrEvent;
        CmdId = cmdId;
    }

    public object ResponseOrEvent { get; }

    public string CmdId { get; }

    public override string ToString()
    {
        return $"{nameof(ReceivedResponseOrEventPipelineMessage)} #{CmdId}: {ResponseOrEvent?.GetType().Name}";
    }
}
