namespace Core.Tools.Application;

/// <summary>
/// Becomes ready once the start-up is far enough along for services that initialize late.
/// </summary>
public interface IDelayInitializationServiceProvider
{
    bool IsReady { get; }

    event Action Ready;
}
