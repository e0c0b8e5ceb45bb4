using Core.Tools.Application.Instrumentation.Log;
using JetBrains.Annotations;

namespace Mobile.Connection.Connection.Pipelines
{
    /// <summary>
    /// Collects handlers in order and builds pipelines from them.
    /// </summary>
    public interface IPipelineBuilder
    {
        [NotNull]
        IPipelineBuilder AddOutboundStreamHandler([NotNull] IOutboundHandler handler);

        [NotNull]
        IPipelineBuilder AddInboundStreamHandler([NotNull] IInboundHandler handler);

        [NotNull]
        IPipeline Build(ILogger logger);
    }
}
