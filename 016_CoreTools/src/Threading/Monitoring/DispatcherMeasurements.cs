using System.Diagnostics;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.Threading.Dispatcher;

namespace Core.Tools.Threading.Monitoring;

/// <summary>
/// What a dispatcher counts for the performance monitor: the work waiting in its queue, by priority
/// band (high: High and above; middle: Normal to Render; low: below Normal), and the time its thread
/// has spent running work. Safe to read from any thread.
/// </summary>
public sealed class DispatcherMeasurements
{
    private int _high;
    private int _middle;
    private int _low;
    private long _busyTimestampTicks;

    public DispatcherMeasurements(string name)
    {
        Name = name;
    }

    public string Name { get; }

    public int HighPriorityQueueSize => Volatile.Read(ref _high);

    public int MiddlePriorityQueueSize => Volatile.Read(ref _middle);

    public int LowPriorityQueueSize => Volatile.Read(ref _low);

    public TimeSpan BusyTime => TimeSpan.FromSeconds(Interlocked.Read(ref _busyTimestampTicks) / (double)Stopwatch.Frequency);

    public void OnQueued(DispatcherPriority priority) => Interlocked.Increment(ref Band(priority));

    public void OnDequeued(DispatcherPriority priority) => Interlocked.Decrement(ref Band(priority));

    /// <summary>
    /// Times one piece of work until the scope is disposed: the time adds to <see cref="BusyTime"/>
    /// and, while <see cref="PerformanceSampling"/> is on, goes to it as a sample named after the work.
    /// </summary>
    public WorkScope MeasureWork(string actionName) => new WorkScope(this, actionName, Stopwatch.GetTimestamp());

    private ref int Band(DispatcherPriority priority)
    {
        if (priority >= DispatcherPriority.High)
        {
            return ref _high;
        }

        return ref priority >= DispatcherPriority.Normal ? ref _middle : ref _low;
    }

    public readonly struct WorkScope : IDisposable
    {
        private readonly DispatcherMeasurements _measurements;
        private readonly string _actionName;
        private readonly long _startTimestamp;

        internal WorkScope(DispatcherMeasurements measurements, string actionName, long startTimestamp)
        {
            _measurements = measurements;
            _actionName = actionName;
            _startTimestamp = startTimestamp;
        }

        public void Dispose()
        {
            var elapsed = Stopwatch.GetTimestamp() - _startTimestamp;
            Interlocked.Add(ref _measurements._busyTimestampTicks, elapsed);
            if (PerformanceSampling.IsEnabled)
            {
                PerformanceSampling.Add($"{_measurements.Name}: {_actionName}", TimeSpan.FromSeconds(elapsed / (double)Stopwatch.Frequency));
            }
        }
    }
}
