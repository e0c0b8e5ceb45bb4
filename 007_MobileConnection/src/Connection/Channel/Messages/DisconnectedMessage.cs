namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// The socket is closed, on request or because the server closed it.
/// </summary>
public sealed class DisconnectedMessage : IInboundPipelineMessage
{
}
