/*
 * Delays a Raised event until requests stop arriving, using a one-shot MainThreadTimer or a
 * thread-pool Timer. RaiseIfNeeded counts requests and restarts the delay under one lock; the tick
 * clears the count and raises outside that lock.
 */
namespace Core.Tools.Timers.DeferredEvent;

/// <summary>
/// The first request starts the delay. Each further request within the delay starts it again,
/// until maxScheduledTickCount requests have been made; then the raise happens when the running
/// delay ends. After the raise the next request starts over.
/// </summary>
public sealed class DeferredEvent : IDeferredEvent
{
    private readonly object _sync = new();
    private readonly TimeSpan _delay;
    private readonly int _maxScheduledTickCount;
    private readonly IMainThreadTimer _mainThreadTimer;
    private Timer _backgroundTimer;
    private int _scheduledTickCount;
    private bool _isDisposed;

    public DeferredEvent(TimeSpan delay, int maxScheduledTickCount, DeferredPriority priority, TimerMechanism timerMechanism)
    {
        _delay = delay;
        // Values below 1 become 1. With 1, only the first request starts the delay and the rest
        // are ignored until the raise.
        _maxScheduledTickCount = Math.Max(1, maxScheduledTickCount);
        // Any other mechanism leaves the main timer null. StartDelay then uses a
        // System.Threading.Timer, whose callback runs on the thread pool.
        if (timerMechanism == TimerMechanism.Main)
        {
            _mainThreadTimer = new MainThreadTimer(ScheduleMode.OneShot,
                priority == DeferredPriority.Low ? TimerPriority.Low : TimerPriority.Normal) { Interval = delay };
            _mainThreadTimer.Tick += OnTimerTick;
        }
    }

    public event Action Raised;

    public void RaiseIfNeeded()
    {
        lock (_sync)
        {
            if (_isDisposed)
            {
                return;
            }

            // Example with a maximum of 3: requests one to three each restart the delay, the
            // fourth is dropped, and Raised fires one delay after the third.
            if (_scheduledTickCount > 0 && _scheduledTickCount >= _maxScheduledTickCount)
            {
                return;
            }

            _scheduledTickCount++;
            StartDelay();
        }
    }

    public void Dispose()
    {
        lock (_sync)
        {
            _isDisposed = true;
            _scheduledTickCount = 0;
            if (_mainThreadTimer != null)
            {
                _mainThreadTimer.Tick -= OnTimerTick;
                _mainThreadTimer.Dispose();
            }

            _backgroundTimer?.Dispose();
            _backgroundTimer = null;
        }
    }

    private void StartDelay()
    {
        if (_mainThreadTimer != null)
        {
            _mainThreadTimer.Stop();
            _mainThreadTimer.Start();
        }
        else
        {
            _backgroundTimer?.Dispose();
            _backgroundTimer = new Timer(_ => OnTimerTick(), null, _delay, Timeout.InfiniteTimeSpan);
        }
    }

    private void OnTimerTick()
    {
        lock (_sync)
        {
            // A count of zero means the event already fired or was disposed, so a late tick does
            // nothing.
            if (_isDisposed || _scheduledTickCount == 0)
            {
                return;
            }

            _scheduledTickCount = 0;
            _mainThreadTimer?.Stop();
        }

        // Handlers run outside the lock, so they do not block other threads that call
        // RaiseIfNeeded.
        Raised?.Invoke();
    }
}
