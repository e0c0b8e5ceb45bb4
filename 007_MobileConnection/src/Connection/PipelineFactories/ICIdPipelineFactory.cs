namespace Mobile.Connection.Connection.PipelineFactories;

/// <summary>
/// Pipelines for the account (CId) server connection.
/// </summary>
public interface ICIdPipelineFactory : IPipelineFactory
{
}
