/*
 * One node of the inbound handler chain. It pairs a handler with a link to the next node, which
 * the Pipeline sets while it appends handlers. SendInboundStream passes a message forward along
 * the chain. SendOutboundStream jumps to the head of the pipeline's outbound chain.
 */
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Connection.Pipelines
{
    internal class InboundHandlerContext : IInboundHandlerContext
    {
        [NotNull] private readonly IInboundHandler _myHandler;
        [NotNull] private readonly IPipeline _pipeline;

        /// <summary>
        /// Stays null for the last inbound node, so a message that the last handler forwards is
        /// dropped.
        /// </summary>
        [CanBeNull] private InboundHandlerContext _nextHandler;

        public InboundHandlerContext([NotNull] IPipeline pipeline, [NotNull] IInboundHandler myHandler)
        {
            _pipeline = pipeline;
            _myHandler = myHandler;
        }

        public InboundHandlerContext NextHandler { set => _nextHandler = value; }

        public void SendInboundStream(IInboundPipelineMessage message)
        {
            // Forwards to the next node in the chain, not to the head of the pipeline, so handlers
            // placed earlier do not see the message twice.
            _nextHandler?.Invoke(message);
        }

        public void SendOutboundStream(IOutboundPipelineMessage message)
        {
            _pipeline.SendOutboundStream(message);
        }

        public void Invoke(IInboundPipelineMessage message)
        {
            _myHandler.HandleInboundStream(this, message);
        }

        public override string ToString()
        {
            return _myHandler.ToString();
        }
    }
}
