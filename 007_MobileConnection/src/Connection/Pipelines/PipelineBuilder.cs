/*
 * Collects inbound and outbound handlers in insertion order and turns them into a Pipeline.
 * Instances are only obtained through Create. Build adds the handlers to the new pipeline in the
 * order they were added to the builder. The builder does not attach a network channel, so
 * SetNetworkChannel must still be called on the result before outbound messages can reach the
 * channel.
 */
using System.Collections.Generic;
using Core.Tools.Application.Instrumentation.Log;
using JetBrains.Annotations;
using Mobile.Connection.Connection.Pipelines.Logger;

namespace Mobile.Connection.Connection.Pipelines
{
    public class PipelineBuilder : IPipelineBuilder
    {
        [NotNull] private readonly INetworkActivityLogger _networkActivityLogger;

        [NotNull] private readonly LinkedList<IInboundHandler> _inboundStreamHandlers = new LinkedList<IInboundHandler>();
        [NotNull] private readonly LinkedList<IOutboundHandler> _outboundStreamHandlers = new LinkedList<IOutboundHandler>();

        /// <summary>
        /// Private so that the static Create method is the only way to get a builder.
        /// </summary>
        private PipelineBuilder([NotNull] INetworkActivityLogger networkActivityLogger)
        {
            _networkActivityLogger = networkActivityLogger;
        }

        [NotNull]
        IPipelineBuilder IPipelineBuilder.AddOutboundStreamHandler([NotNull] IOutboundHandler handler)
        {
            _outboundStreamHandlers.AddLast(handler);
            return this;
        }

        [NotNull]
        IPipelineBuilder IPipelineBuilder.AddInboundStreamHandler([NotNull] IInboundHandler handler)
        {
            _inboundStreamHandlers.AddLast(handler);
            return this;
        }

        [NotNull]
        IPipeline IPipelineBuilder.Build(ILogger logger)
        {
            var pipeline = new Pipeline(logger, _networkActivityLogger);

            foreach (var inboundStreamHandler in _inboundStreamHandlers)
            {
                pipeline.AddInboundStreamHandler(inboundStreamHandler);
            }

            foreach (var outboundStreamHandler in _outboundStreamHandlers)
            {
                pipeline.AddOutboundStreamHandler(outboundStreamHandler);
            }

            return pipeline;
        }

        [NotNull]
        public static IPipelineBuilder Create([NotNull] INetworkActivityLogger networkActivityLogger)
        {
            return new PipelineBuilder(networkActivityLogger);
        }
    }
}
