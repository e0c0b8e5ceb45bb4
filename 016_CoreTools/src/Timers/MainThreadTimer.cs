/*
 * Wraps a System.Threading.Timer whose callback hops to the main-thread dispatcher. Every Start,
 * interval change while started, and Stop bumps a generation number under the lock. Each timer
 * carries the generation it was created with, and RaiseTick compares that number with the current
 * one before invoking Tick.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Core.Tools.Timers;

/// <summary>
/// Ticks through InfrastructureServices.MainThreadDispatcher (directly on the timer thread when no
/// dispatcher is set). Start restarts the countdown; a one-shot mode stops after its tick. A tick
/// that was already queued when Stop or a restart happened is dropped.
/// </summary>
public sealed class MainThreadTimer : IPowerConsumingMainThreadTimer, IActiveStateMainThreadTimer
{
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger("MainThreadTimer");

    private readonly ScheduleMode _scheduleMode;
    private readonly TimerPriority _priority;
    private readonly object _sync = new();
    private Timer _timer;
    private TimeSpan _interval;
    /// <summary>
    /// Counts timer replacements. A tick whose captured value differs from this one comes from a
    /// disposed or replaced timer and is dropped.
    /// </summary>
    private int _generation;
    private bool _isDisposed;

    public MainThreadTimer(ScheduleMode scheduleMode = ScheduleMode.Periodic, TimerPriority priority = TimerPriority.Normal)
    {
        _scheduleMode = scheduleMode;
        _priority = priority;
    }

    public event Action Tick;

    public TimeSpan Interval
    {
        get => _interval;
        set
        {
            lock (_sync)
            {
                _interval = value;
                // Changing the interval of a running timer restarts the countdown from now with
                // the new value. A stopped timer keeps the value for the next Start.
                if (IsStarted)
                {
                    StartTimer();
                }
            }
        }
    }

    public bool IsStarted { get; private set; }

    public void Start()
    {
        lock (_sync)
        {
            if (_isDisposed)
            {
                return;
            }

            IsStarted = true;
            StartTimer();
        }
    }

    public void Stop()
    {
        lock (_sync)
        {
            IsStarted = false;
            _generation++;
            _timer?.Dispose();
            _timer = null;
        }
    }

    public void Dispose()
    {
        lock (_sync)
        {
            // Monitor locks are reentrant, so calling Stop inside this lock is allowed. Afterwards
            // Start returns at once and Tick has no handlers.
            Stop();
            _isDisposed = true;
            Tick = null;
        }
    }

    private void StartTimer()
    {
        _generation++;
        _timer?.Dispose();
        // Negative intervals count as zero. A one-shot mode or a zero interval gets an infinite
        // period, so the timer fires once; a periodic 500 ms interval gives a due time and period
        // of 500 ms each.
        var interval = _interval < TimeSpan.Zero ? TimeSpan.Zero : _interval;
        var period = _scheduleMode.IsOneShot() || interval == TimeSpan.Zero ? Timeout.InfiniteTimeSpan : interval;
        _timer = new Timer(OnTimerElapsed, _generation, interval, period);
    }

    private void OnTimerElapsed(object state)
    {
        var generation = (int)state;
        var dispatcher = InfrastructureServices.MainThreadDispatcher;
        if (dispatcher == null)
        {
            RaiseTick(generation);
            return;
        }

        var priority = _priority == TimerPriority.Low ? DispatcherPriority.Low : DispatcherPriority.Normal;
        dispatcher.ExecuteAsync(() => RaiseTick(generation), "MainThreadTimer.Tick", priority);
    }

    private void RaiseTick(int generation)
    {
        lock (_sync)
        {
            if (!IsStarted || generation != _generation)
            {
                return;
            }

            if (_scheduleMode.IsOneShot())
            {
                // One-shot timers are marked stopped before Tick runs, so a handler can call Start
                // to schedule the next shot.
                IsStarted = false;
                _timer?.Dispose();
                _timer = null;
            }
        }

        try
        {
            Tick?.Invoke();
        }
        catch (Exception exception)
        {
            Logger.Error(exception, "Timer tick failed");
            // The exception is logged and then rethrown to the dispatcher or timer thread that ran
            // the tick.
            throw;
        }
    }
}
