/*
 * Builds pipeline managers for named connections, handing each the logger factory for its
 * connection name and the single injected pipeline factory of type TPipelineFactory.
 */
using Mobile.Connection.Connection.PipelineFactories;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Connection.Connection.PipelineManagement;

[Export(typeof(IPipelineManagerFactory<>))]
public sealed class PipelineManagerFactory<TPipelineFactory> : IPipelineManagerFactory<TPipelineFactory>
    where TPipelineFactory : IPipelineFactory {
    private readonly TPipelineFactory _pipelineFactory;
    private readonly Func<LoggerFactory, IPipelineFactory, IPipelineManager> _pipelineManagerFactory;

    public PipelineManagerFactory(
        Func<LoggerFactory, IPipelineFactory, IPipelineManager> pipelineManagerFactory,
        TPipelineFactory pipelineFactory) {
        _pipelineManagerFactory = pipelineManagerFactory;
        _pipelineFactory = pipelineFactory;
    }

    public IPipelineManager Create(string connectionName) {
        // The delegate takes the IPipelineFactory base type, so the concrete factory is passed
        // upcast, and every manager created here shares that same factory instance.
        return _pipelineManagerFactory(LoggerFactory.GetLoggerFactory(connectionName), _pipelineFactory);
    }
}
