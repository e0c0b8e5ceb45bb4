namespace Mobile.Connection.Connection.Channel;

/// <summary>
/// A message that travels the inbound chain, from the network channel to the final handler.
/// </summary>
public interface IInboundPipelineMessage
{
}
