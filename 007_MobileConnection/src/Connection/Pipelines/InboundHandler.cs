/*
 * Base for inbound pipeline handlers that deal with one message type. Messages of type TMessage go
 * to the typed overload. Any other message is passed on unchanged to the next inbound handler, so
 * a chain can mix handlers for different message types.
 */
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Connection.Pipelines
{
    public abstract class InboundHandler<TMessage> : IInboundHandler where TMessage : class, IInboundPipelineMessage
    {
        protected abstract void HandleInboundStream([NotNull] IInboundHandlerContext context, [NotNull] TMessage message);

        public void HandleInboundStream([NotNull] IInboundHandlerContext context, [NotNull] IInboundPipelineMessage message)
        {
            if (message is TMessage typedMessage)
            {
                HandleInboundStream(context, typedMessage);
            }
            else
            {
                // A message that is not TMessage skips this handler and keeps travelling down the
                // inbound chain.
                context.SendInboundStream(message);
            }
        }
    }
}
