/*
 * Every call resolves Target first and then delegates its arguments unchanged. Target reuses the
 * cached logger only while one exists, LoggerFactory.CreatorVersion still equals the version it
 * was made under, and its Name matches what the name provider returns now. Otherwise it asks
 * LoggerFactory.LoggerCreator for a new logger and caches it with that version. The name provider
 * runs on every call, so a changing name is followed without rebuilding this object.
 */
namespace Core.Tools.Application.Instrumentation.Log;

/// <summary>
/// Forwards to the logger LoggerFactory.LoggerCreator makes for the current name, re-created when
/// the creator or the name changes.
/// </summary>
internal sealed class ForwardingLogger : ILogger
{
    private readonly Func<string> _nameProvider;
    private ILogger _target;
    /// <summary>
    /// Starts at -1; on the first call _target is null anyway, so a target is created whatever the
    /// factory's version is.
    /// </summary>
    private int _targetCreatorVersion = -1;

    public ForwardingLogger(string name) : this(() => name)
    {
    }

    public ForwardingLogger(Func<string> nameProvider)
    {
        _nameProvider = nameProvider;
    }

    public string Name => _nameProvider();

    private ILogger Target
    {
        get
        {
            var name = Name;
            var version = LoggerFactory.CreatorVersion;
            var target = _target;
            // Example: the provider returns "A" and later "B"; the later call finds target.Name
            // "A", sees the mismatch and creates a logger for "B".
            if (target == null || _targetCreatorVersion != version || target.Name != name)
            {
                target = LoggerFactory.LoggerCreator(name);
                _target = target;
                _targetCreatorVersion = version;
            }

            return target;
        }
    }

    public void Trace(string message, params object[] args) => Target.Trace(message, args);

    public void Debug(string message, params object[] args) => Target.Debug(message, args);

    public void Info(string message, params object[] args) => Target.Info(message, args);

    public void Info(Exception exception, string message = null, params object[] args) => Target.Info(exception, message, args);

    public void Warn(string format, params object[] args) => Target.Warn(format, args);

    public void Warn(Exception exception, string format = null, params object[] args) => Target.Warn(exception, format, args);

    public void Error(string shortErrorDescriptionWithoutDynamicInfo, bool isCrash = false) =>
        Target.Error(shortErrorDescriptionWithoutDynamicInfo, isCrash);

    public void Error(Exception exception, string shortErrorDescriptionWithoutDynamicInfo = null, bool isCrash = false) =>
        Target.Error(exception, shortErrorDescriptionWithoutDynamicInfo, isCrash);

    public void DevError(string shortErrorDescriptionWithoutDynamicInfo) => Target.DevError(shortErrorDescriptionWithoutDynamicInfo);

    public void Flush() => Target.Flush();
}
