namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// The session on this connection is authenticated.
/// </summary>
public sealed class AuthenticatedMessage : IInboundPipelineMessage
{
}
