using JetBrains.Annotations;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Connection.Pipelines
{
    /// <summary>
    /// Two chains of handlers: outbound ends at the network channel, inbound at the last handler.
    /// </summary>
    public interface IPipeline
    {
        void SetNetworkChannel([NotNull] INetworkChannel networkChannel);

        void SendOutboundStream([NotNull] IOutboundPipelineMessage message);

        void SendInboundStream([NotNull] IInboundPipelineMessage message);

        void AddOutboundStreamHandler([NotNull] IOutboundHandler handler);

        void AddInboundStreamHandler([NotNull] IInboundHandler handler);
    }
}
