using Mobile.Connection.Connection.PipelineFactories;

namespace Mobile.Connection.Connection.PipelineManagement;

/// <summary>
/// Makes pipeline managers whose pipelines come from TPipelineFactory.
/// </summary>
public interface IPipelineManagerFactory<TPipelineFactory> where TPipelineFactory : IPipelineFactory {
    IPipelineManager Create(string connectionName);
}
