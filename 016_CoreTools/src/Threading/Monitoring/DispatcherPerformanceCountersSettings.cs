namespace Core.Tools.Threading.Monitoring;

/// <summary>
/// Switches the dispatcher event counters on; they are off unless a build or test tool turns them on.
/// </summary>
public static class DispatcherPerformanceCountersSettings
{
    public static bool IsEnabled { get; set; }

    public static TimeSpan Interval { get; set; } = TimeSpan.FromSeconds(30);
}
