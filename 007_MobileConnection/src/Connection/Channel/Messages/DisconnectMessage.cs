namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// Asks the network channel to close the socket. The channel answers with a DisconnectedMessage.
/// </summary>
public sealed class DisconnectMessage : IOutboundPipelineMessage
{
}
