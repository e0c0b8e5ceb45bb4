using Core.Container;
using Mobile.Domain.Instrumentation.Log;
using Mobile.ViewModels.Services.Persistence;

namespace Mobile.Infrastructure.Instrumentation;

/// <summary>
/// Applies the minimum log level that the user chose (kept by IMinimumLogLevelService) to the log service.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMinimumLogLevelInitializationService))]
public sealed class MinimumLogLevelInitializationService(ILogServiceProvider logServiceProvider, IMinimumLogLevelService minimumLogLevelService)
    : IMinimumLogLevelInitializationService
{
    public void Initialize()
    {
        logServiceProvider.GetLogService().LogLevel = LogLevel.For(minimumLogLevelService.MinimumLogLevel);
    }
}
