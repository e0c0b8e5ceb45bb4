namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// The peer has finished sending: no more bytes will arrive on this socket.
/// </summary>
public sealed class StoppedReceivingBytesMessage : IInboundPipelineMessage
{
}
