using JetBrains.Annotations;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Connection.Pipelines
{
    /// <summary>
    /// A link of the outbound chain. It forwards a message through the context to pass it on.
    /// </summary>
    public interface IOutboundHandler
    {
        void HandleOutboundStream([NotNull] IOutboundHandlerContext context, [NotNull] IOutboundPipelineMessage message);
    }
}
