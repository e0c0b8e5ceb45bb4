namespace Core.Tools.Application.Instrumentation.Performance;

/// <summary>
/// The performance monitor's trace: while it is on, timed work (dispatched actions, TimeLog and the
/// test tools' measurements) is handed to the subscribers as samples of a name and a duration.
/// </summary>
public static class PerformanceSampling
{
    public static bool IsEnabled { get; set; }

    public static event Action<PerformanceSample> Sampled;

    public static void Add(string name, TimeSpan duration)
    {
        if (IsEnabled)
        {
            Sampled?.Invoke(new PerformanceSample(name, duration));
        }
    }
}

public readonly record struct PerformanceSample(string Name, TimeSpan Duration);
