namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// Tells the network channel that the inbound chain is done with a received buffer, so the
/// buffer can go back to the pool.
/// </summary>
public sealed class ReceivedBytesHandledMessage : IOutboundPipelineMessage
{
    public ReceivedBytesHandledMessage(ReceivedBytesMessage receivedBytesMessage)
    {
        ReceivedBytesMessage = receivedBytesMessage;
    }

    public ReceivedBytesMessage ReceivedBytesMessage { get; }
}
