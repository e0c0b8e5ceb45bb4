namespace Mobile.Connection.Connection.PipelineFactories;

/// <summary>
/// Pipelines for the trading server connection.
/// </summary>
public interface ITradingPipelineFactory : IPipelineFactory
{
}
