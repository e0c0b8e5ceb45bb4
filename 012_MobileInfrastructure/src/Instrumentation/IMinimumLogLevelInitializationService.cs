/*
 * Exposes one Initialize call, with no inputs or result, that sets up the minimum log level.
 */
namespace Mobile.Infrastructure.Instrumentation;

public interface IMinimumLogLevelInitializationService
{
    void Initialize();
}
