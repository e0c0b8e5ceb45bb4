using System.Diagnostics;
using System.Runtime.CompilerServices;
using Core.Tools.Application.Instrumentation.Log;

namespace Core.Tools.Performance;

/// <summary>
/// Measures how long a block takes: <c>using (SystemTrace.Measure("name")) { ... }</c>. While
/// IsEnabled is false (the default) a measurement costs nothing and logs nothing; when enabled,
/// each finished block logs its name and duration at trace level.
/// </summary>
public static class SystemTrace
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SystemTrace));

    public static bool IsEnabled { get; set; }

    /// <summary>
    /// With no name, the block is named after the calling member.
    /// </summary>
    public static IDisposable Measure([CallerMemberName] string name = "")
    {
        return IsEnabled ? new Measurement(name) : NoMeasurement.Instance;
    }

    /// <summary>
    /// The name is built only when measuring is enabled.
    /// </summary>
    public static IDisposable Measure(Func<string> getName)
    {
        return IsEnabled ? new Measurement(getName()) : NoMeasurement.Instance;
    }

    /// <summary>
    /// As Measure(getName), but InfoElapsedTime measures even while SystemTrace is disabled and logs
    /// at info level.
    /// </summary>
    public static IDisposable Measure(Func<string> getName, SystemTraceLoggingMode loggingMode)
    {
        if (loggingMode == SystemTraceLoggingMode.InfoElapsedTime)
        {
            return new Measurement(getName(), logAsInfo: true);
        }

        return Measure(getName);
    }

    /// <summary>
    /// Names the block after the calling file (its class) and member.
    /// </summary>
    public static IDisposable MeasureThis([CallerMemberName] string memberName = "", [CallerFilePath] string callerFilePath = "")
    {
        if (!IsEnabled)
        {
            return NoMeasurement.Instance;
        }

        var className = string.IsNullOrEmpty(callerFilePath)
            ? string.Empty
            : Path.GetFileNameWithoutExtension(callerFilePath.Replace('\\', '/'));
        return new Measurement($"{className}.{memberName}");
    }

    private sealed class Measurement : IDisposable
    {
        private readonly string _name;
        private readonly bool _logAsInfo;
        private readonly long _startTimestamp;
        private int _disposed;

        public Measurement(string name, bool logAsInfo = false)
        {
            _name = name;
            _logAsInfo = logAsInfo;
            _startTimestamp = Stopwatch.GetTimestamp();
        }

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
            {
                return;
            }

            var elapsed = Stopwatch.GetElapsedTime(_startTimestamp);
            var message = $"{_name} took {elapsed.TotalMilliseconds:0.###} ms";
            if (_logAsInfo)
            {
                _logger.Info(message);
            }
            else
            {
                _logger.Trace(message);
            }
        }
    }

    private sealed class NoMeasurement : IDisposable
    {
        public static readonly NoMeasurement Instance = new();

        public void Dispose()
        {
        }
    }
}
