using System.Diagnostics;

namespace Core.Tools.Application.Instrumentation.Performance;

/// <summary>
/// Time passed since the process started, for log events and thread reports.
/// </summary>
public sealed class TimeFromStartService
{
    public static readonly TimeFromStartService Instance = new();

    private readonly long _startTimestamp;

    private TimeFromStartService()
    {
        // Counts from the process start when the platform tells it, else from first use.
        var sinceProcessStart = TimeSpan.Zero;
        try
        {
            sinceProcessStart = DateTime.Now - Process.GetCurrentProcess().StartTime;
        }
        catch (Exception e) when (e is InvalidOperationException or NotSupportedException or global::System.ComponentModel.Win32Exception)
        {
        }

        _startTimestamp = Stopwatch.GetTimestamp() - (long)(sinceProcessStart.TotalSeconds * Stopwatch.Frequency);
    }

    public long GetMillisecondsPassedFromStart()
    {
        return (long)Stopwatch.GetElapsedTime(_startTimestamp).TotalMilliseconds;
    }
}
