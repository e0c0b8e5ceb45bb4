using JetBrains.Annotations;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Connection.Pipelines
{
    /// <summary>
    /// A link of the inbound chain. It forwards a message through the context to pass it on.
    /// </summary>
    public interface IInboundHandler
    {
        void HandleInboundStream([NotNull] IInboundHandlerContext context, [NotNull] IInboundPipelineMessage message);
    }
}
