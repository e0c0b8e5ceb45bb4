/*
 * Two linked chains of handler contexts, one for inbound messages and one for outbound messages,
 * fed from their first node. Handlers are appended in order, and each new node becomes the
 * successor of the previous tail. The outbound chain ends in a node that hands messages to the
 * network channel. That node is attached by SetNetworkChannel and is also linked to any handler
 * added afterwards. Every message entering either chain is logged with the logger's name before it
 * is dispatched.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Pipelines.Logger;

namespace Mobile.Connection.Connection.Pipelines
{
    public sealed class Pipeline : IPipeline
    {
        [NotNull] private readonly ILogger _logger;
        [NotNull] private readonly INetworkActivityLogger _networkActivityLogger;

        private readonly LinkedList<InboundHandlerContext> _inboundStreamContexts = new LinkedList<InboundHandlerContext>();
        private readonly LinkedList<OutboundHandlerContext> _outboundStreamContexts = new LinkedList<OutboundHandlerContext>();

        /// <summary>
        /// Terminal outbound node; stays null until SetNetworkChannel runs.
        /// </summary>
        [CanBeNull] private OutboundHandlerContext _channelHandlerContext;
        [CanBeNull] private INetworkChannel _networkChannel;

        public Pipeline([NotNull] ILogger logger, [NotNull] INetworkActivityLogger networkActivityLogger)
        {
            _logger = logger;
            _networkActivityLogger = networkActivityLogger;
        }

        public void SetNetworkChannel([NotNull] INetworkChannel networkChannel)
        {
            _networkChannel = networkChannel;
            // The channel is wrapped as an outbound handler so it can sit in the chain like any
            // other node.
            _channelHandlerContext = new OutboundHandlerContext(this, new NetworkChannelAsOutboundHandler(_networkChannel));
            // Links the channel node behind the current last outbound node, so at least one
            // outbound handler must already be added when this is called.
            _outboundStreamContexts.Last.Value.NextHandler = _channelHandlerContext;
        }

        public void SendOutboundStream([NotNull] IOutboundPipelineMessage message)
        {
            _networkActivityLogger.LogPipelineOutboundMessage(message, _logger.Name);
            // Dispatch starts at the first outbound node, so the outbound list must not be empty.
            _outboundStreamContexts.First.Value.Invoke(message);
        }

        public void SendInboundStream([NotNull] IInboundPipelineMessage message)
        {
            _networkActivityLogger.LogPipelineInboundMessage(message, _logger.Name);
            // Same as outbound: dispatch needs at least one inbound handler.
            _inboundStreamContexts.First.Value.Invoke(message);
        }

        public void AddOutboundStreamHandler([NotNull] IOutboundHandler handler)
        {
            // A handler appended after SetNetworkChannel points straight at the channel node, so
            // the chain still ends at the channel; before that call the value is null.
            var currentHandler = new OutboundHandlerContext(this, handler)
            {
                NextHandler = _channelHandlerContext,
            };

            var last = _outboundStreamContexts.Last;
            if (last != null)
            {
                // The previous tail drops its link to the channel node and points to the new
                // handler instead, keeping the channel at the end.
                last.Value.NextHandler = currentHandler;
            }

            _outboundStreamContexts.AddLast(currentHandler);
        }

        public void AddInboundStreamHandler([NotNull] IInboundHandler handler)
        {
            var currentHandler = new InboundHandlerContext(this, handler);

            var last = _inboundStreamContexts.Last;
            if (last != null)
            {
                last.Value.NextHandler = currentHandler;
            }

            _inboundStreamContexts.AddLast(currentHandler);
        }

        public override string ToString()
        {
            // Each context prints its handler's ToString, giving e.g. "OutboundStream [A, B],
            // InboundStream [C]".
            return $"OutboundStream [{string.Join(", ", _outboundStreamContexts)}], InboundStream [{string.Join(", ", _inboundStreamContexts)}]";
        }

        private class NetworkChannelAsOutboundHandler : IOutboundHandler
        {
            [NotNull] private readonly INetworkChannel _networkChannel;

            public NetworkChannelAsOutboundHandler([NotNull] INetworkChannel networkChannel)
            {
                _networkChannel = networkChannel;
            }

            /// <summary>
            /// The context is ignored because this node is always the last outbound node and
            /// forwards nothing further.
            /// </summary>
            public void HandleOutboundStream([NotNull] IOutboundHandlerContext context, [NotNull] IOutboundPipelineMessage message)
            {
                _networkChannel.HandleOutboundStream(message);
            }
        }
    }
}
