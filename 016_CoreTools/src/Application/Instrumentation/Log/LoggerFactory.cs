using System.Runtime.CompilerServices;

namespace Core.Tools.Application.Instrumentation.Log;

/// <summary>
/// Hands out loggers by name. Loggers are created before the application configures logging
/// (static fields), so each one forwards to the logger that LoggerCreator currently makes for its
/// name. Until LoggerCreator is set, messages go to the console.
/// A LoggerFactory instance names the loggers of one connection: their names start with the
/// connection name and the pipeline version, which IncrementVersion raises on each reconnection.
/// </summary>
public sealed class LoggerFactory
{
    private static Func<string, ILogger> _loggerCreator = name => new ConsoleLogger(name);
    private static int _creatorVersion;

    private readonly string _prefix;
    private int _version;

    private LoggerFactory(string prefix)
    {
        _prefix = prefix;
    }

    /// <summary>
    /// Set by the composition root once the log service is ready.
    /// </summary>
    public static Func<string, ILogger> LoggerCreator
    {
        get => _loggerCreator;
        set
        {
            _loggerCreator = value ?? (name => new ConsoleLogger(name));
            Interlocked.Increment(ref _creatorVersion);
        }
    }

    internal static int CreatorVersion => Volatile.Read(ref _creatorVersion);

    /// <summary>
    /// With no name, the logger is named after the calling file (the class of the same name).
    /// </summary>
    public static ILogger GetClassLogger(string name = null, [CallerFilePath] string callerFilePath = null)
    {
        if (string.IsNullOrEmpty(name))
        {
            name = string.IsNullOrEmpty(callerFilePath)
                ? "Unknown"
                : Path.GetFileNameWithoutExtension(callerFilePath.Replace('\\', '/'));
        }

        return new ForwardingLogger(name);
    }

    public static LoggerFactory GetLoggerFactory(string name) => new(name);

    public ILogger GetLogger<T>() => new ForwardingLogger(() => $"{CurrentPrefix}.{typeof(T).Name}");

    public ILogger GetRootLogger() => new ForwardingLogger(() => CurrentPrefix);

    public void IncrementVersion() => Interlocked.Increment(ref _version);

    private string CurrentPrefix => $"{_prefix}#{Volatile.Read(ref _version)}";
}
