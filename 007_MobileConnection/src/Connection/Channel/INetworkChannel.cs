namespace Mobile.Connection.Connection.Channel;

/// <summary>
/// The end of the outbound chain: it carries out connect, read, write and disconnect requests on
/// the socket and reports what happens as inbound messages.
/// </summary>
public interface INetworkChannel
{
    void HandleOutboundStream(IOutboundPipelineMessage message);
}
