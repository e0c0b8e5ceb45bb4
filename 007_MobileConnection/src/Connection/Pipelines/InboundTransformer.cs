/*
 * Inbound handler that replaces each TMessage with zero or more inbound messages and forwards
 * them, in order, to the next handler.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Core.Tools.Extensions;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Connection.Pipelines
{
    public abstract class InboundTransformer<TMessage> : InboundHandler<TMessage> where TMessage : class, IInboundPipelineMessage
    {
        protected abstract IEnumerable<IInboundPipelineMessage> Transform([NotNull] TMessage message);

        protected override void HandleInboundStream(IInboundHandlerContext context, TMessage message)
        {
            // An empty sequence ends the message here; a sequence of three forwards three separate
            // messages down the chain.
            foreach (var messages in Transform(message))
            {
                context.SendInboundStream(messages);
            }
        }
    }
}
