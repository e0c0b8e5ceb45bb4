/*
 * RaiseIfNeeded either raises at once or marks a request pending and arms the one-shot timer. The
 * tick clears the pending flag, records the raise time and raises. Both paths change state under
 * one lock and invoke Raised only after releasing it.
 */
namespace Core.Tools.Timers.EventWithThrottling;

/// <summary>
/// Throttles through a one-shot main-thread timer: a pending request is raised when the timer
/// ticks, and after each raise the next request waits for the rest of the interval.
/// </summary>
public sealed class ThrottledEvent : IEventWithThrottling
{
    private readonly object _sync = new();
    private readonly TimeSpan _interval;
    private readonly bool _raiseFirstImmediately;
    private readonly MainThreadTimer _timer;
    private DateTime? _lastRaiseUtc;
    private bool _isPending;
    private bool _isDisposed;

    public ThrottledEvent(TimeSpan interval, bool raiseFirstImmediately, TimerPriority priority)
    {
        _interval = interval;
        _raiseFirstImmediately = raiseFirstImmediately;
        _timer = new MainThreadTimer(ScheduleMode.OneShot, priority);
        _timer.Tick += OnTimerTick;
    }

    public event Action Raised;

    public void RaiseIfNeeded()
    {
        bool raiseNow;
        lock (_sync)
        {
            // While a request is pending, further requests merge into it, so a burst of requests
            // yields one raise.
            if (_isDisposed || _isPending)
            {
                return;
            }

            var now = DateTime.UtcNow;
            var sinceLastRaise = _lastRaiseUtc.HasValue ? now - _lastRaiseUtc.Value : (TimeSpan?)null;
            // Example with a 1 s interval and raiseFirstImmediately: the first request raises at
            // once. A request 0.3 s later becomes pending with a 0.7 s timer. A request 1.2 s
            // after the last raise raises at once.
            raiseNow = _raiseFirstImmediately && (sinceLastRaise == null || sinceLastRaise >= _interval);
            if (raiseNow)
            {
                _lastRaiseUtc = now;
            }
            else
            {
                _isPending = true;
                // Without raiseFirstImmediately, every request waits the full interval from the
                // moment of the request, whatever the last raise time was.
                _timer.Interval = sinceLastRaise.HasValue && _raiseFirstImmediately
                    ? _interval - sinceLastRaise.Value
                    : _interval;
                _timer.Start();
            }
        }

        if (raiseNow)
        {
            Raised?.Invoke();
        }
    }

    public void Dispose()
    {
        lock (_sync)
        {
            _isDisposed = true;
            _isPending = false;
            _timer.Tick -= OnTimerTick;
            _timer.Dispose();
        }
    }

    private void OnTimerTick()
    {
        lock (_sync)
        {
            if (_isDisposed || !_isPending)
            {
                return;
            }

            _isPending = false;
            _lastRaiseUtc = DateTime.UtcNow;
        }

        Raised?.Invoke();
    }
}
