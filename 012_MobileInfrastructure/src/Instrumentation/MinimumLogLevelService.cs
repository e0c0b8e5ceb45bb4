using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.Infrastructure.PlatformSpecificSettings;
using Mobile.ViewModels.Services.Persistence;

namespace Mobile.Infrastructure.Instrumentation;

/// <summary>
/// Keeps the minimum log level in the platform settings, so it is known at start before the
/// mementoes are loaded. Info is used until a level has been set.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMinimumLogLevelService))]
public sealed class MinimumLogLevelService : IMinimumLogLevelService
{
    /// <summary>
    /// Storage key of the level. Renaming it loses any value already saved.
    /// </summary>
    private const string Key = "current.log.minimumlevel";
    private const LogLevelEnum DefaultLogLevel = LogLevelEnum.Info;

    private readonly IPlatformSpecificSettingsStorage _platformSpecificSettingsStorage;
    private LogLevelEnum _minimumLogLevel;

    public MinimumLogLevelService(IPlatformSpecificSettingsStorage platformSpecificSettingsStorage)
    {
        _platformSpecificSettingsStorage = platformSpecificSettingsStorage;
        var storedLevel = _platformSpecificSettingsStorage.GetLong(Key);
        // A stored number that is no level (e.g. written by another version) falls back to the default.
        _minimumLogLevel = storedLevel.HasValue && Enum.IsDefined(typeof(LogLevelEnum), (int)storedLevel.Value)
            ? (LogLevelEnum)storedLevel.Value
            : DefaultLogLevel;
    }

    public LogLevelEnum MinimumLogLevel => _minimumLogLevel;

    public event Action MinimumLogLevelInvalidated;

    public void SetMinimumLogLevel(LogLevelEnum logLevel)
    {
        if (_minimumLogLevel == logLevel)
        {
            return;
        }

        _minimumLogLevel = logLevel;
        _platformSpecificSettingsStorage.SetLong(Key, (long)logLevel);
        MinimumLogLevelInvalidated?.Invoke();
    }
}
