namespace Mobile.Connection.Connection.Channel;

/// <summary>
/// A message that travels the outbound chain, from the pipeline manager to the network channel.
/// </summary>
public interface IOutboundPipelineMessage
{
}
