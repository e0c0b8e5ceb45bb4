namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// Asks the network channel to read the next message from the socket.
/// </summary>
public sealed class StartReadMessage : IOutboundPipelineMessage
{
}
