using Core.Container;
using Core.Tools.Application.Configuration;
using Mobile.Infrastructure.PlatformSpecificSettings;
using Mobile.ViewModels.Services.Persistence;

namespace Mobile.Infrastructure.Instrumentation;

/// <summary>
/// Keeps the full (verbose) logging switch in the platform settings, so the message loggers know it at start;
/// off until it has been set.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IVerboseLoggingService), typeof(IVerboseLoggingProvider))]
public sealed class VerboseLoggingService : IVerboseLoggingService, IVerboseLoggingProvider
{
    private const string Key = "current.log.fulllog";

    private readonly IPlatformSpecificSettingsStorage _platformSpecificSettingsStorage;

    public VerboseLoggingService(IPlatformSpecificSettingsStorage platformSpecificSettingsStorage)
    {
        _platformSpecificSettingsStorage = platformSpecificSettingsStorage;
    }

    public bool IsFullLogEnabled
    {
        get => _platformSpecificSettingsStorage.GetBoolean(Key) == true;
        set => _platformSpecificSettingsStorage.SetBoolean(Key, value);
    }
}
