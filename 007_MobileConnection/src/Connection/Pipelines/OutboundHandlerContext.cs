/*
 * One node of the outbound handler chain, mirroring InboundHandlerContext. SendOutboundStream
 * passes a message to the next outbound node. SendInboundStream restarts at the head of the
 * pipeline's inbound chain, which lets an outbound handler inject an inbound message.
 */
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Connection.Pipelines
{
    internal class OutboundHandlerContext : IOutboundHandlerContext
    {
        [NotNull] private readonly IOutboundHandler _myHandler;
        [NotNull] private readonly IPipeline _pipeline;

        /// <summary>
        /// Null until the Pipeline links this node to a later handler or to the network channel
        /// node; while null, forwarded messages are dropped.
        /// </summary>
        [CanBeNull] private OutboundHandlerContext _nextHandler;

        public OutboundHandlerContext([NotNull] IPipeline pipeline, [NotNull] IOutboundHandler myHandler)
        {
            _pipeline = pipeline;
            _myHandler = myHandler;
        }

        public OutboundHandlerContext NextHandler { set => _nextHandler = value; }

        public void SendOutboundStream(IOutboundPipelineMessage message)
        {
            _nextHandler?.Invoke(message);
        }

        public void SendInboundStream(IInboundPipelineMessage message)
        {
            // Goes to the head of the pipeline's inbound chain, so every inbound handler sees the
            // message, and the pipeline logs it first.
            _pipeline.SendInboundStream(message);
        }

        public void Invoke(IOutboundPipelineMessage message)
        {
            _myHandler.HandleOutboundStream(this, message);
        }

        public override string ToString()
        {
            return _myHandler.ToString();
        }
    }
}
