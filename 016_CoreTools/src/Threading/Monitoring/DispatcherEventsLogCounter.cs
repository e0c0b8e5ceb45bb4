using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;

namespace Core.Tools.Threading.Monitoring;

/// <summary>
/// Measures how long work waits in a dispatcher's queue: at each interval it posts a probe and logs
/// the time until the probe ran, with the count and the longest wait so far.
/// </summary>
public abstract class DispatcherEventsLogCounter : IDisposable
{
    private readonly IThreadDispatcher _dispatcher;
    private readonly ILogger _logger;
    private readonly Timer _timer;
    private long _count;
    private TimeSpan _longestWait;

    protected DispatcherEventsLogCounter(IThreadDispatcher dispatcher, string name)
    {
        _dispatcher = dispatcher;
        _logger = LoggerFactory.GetClassLogger(name);
        _timer = new Timer(_ => Probe(), null, DispatcherPerformanceCountersSettings.Interval, DispatcherPerformanceCountersSettings.Interval);
    }

    private void Probe()
    {
        var postedAt = DateTime.UtcNow;
        _dispatcher.ExecuteAsync(() =>
        {
            var wait = DateTime.UtcNow - postedAt;
            var count = Interlocked.Increment(ref _count);
            if (wait > _longestWait)
            {
                _longestWait = wait;
            }

            _logger.Info($"Probe {count} waited {wait.TotalMilliseconds:0} ms, longest {_longestWait.TotalMilliseconds:0} ms");
        }, nameof(DispatcherEventsLogCounter));
    }

    public void Dispose() => _timer.Dispose();
}
