using Core.Tools.Application.Instrumentation.Log;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Handlers.Inbound;

namespace Mobile.Connection.Connection.PipelineFactories;

/// <summary>
/// Builds a connected-to-nothing pipeline whose inbound chain ends at finalHandler and whose
/// outbound chain ends at a new network channel.
/// </summary>
public interface IPipelineFactory
{
    IPipeline Create(IFinalInboundHandler finalHandler, LoggerFactory loggerFactory);
}
