/*
 * Each Start or Stop bumps the generation under the lock and replaces or drops the
 * System.Threading.Timer. RaiseTick calls onTick only when the tick's generation is still current.
 */
namespace Core.Tools.Timers.UIThreadTimer;

/// <summary>
/// Ticks every interval through InfrastructureServices.UIThreadDispatcher (directly on the timer thread when no
/// dispatcher is set). A tick queued before Stop is dropped.
/// </summary>
public sealed class UIThreadTimer : IUIThreadTimer
{
    private readonly TimeSpan _interval;
    private readonly Action _onTick;
    private readonly object _sync = new();
    private int _generation;
    private Timer _timer;

    public UIThreadTimer(Action onTick, TimeSpan interval)
    {
        _onTick = onTick;
        _interval = interval;
    }

    public void Start()
    {
        lock (_sync)
        {
            _generation++;
            _timer?.Dispose();
            // The interval serves as both the first delay and the period. Calling Start again
            // restarts the countdown.
            _timer = new Timer(OnElapsed, _generation, _interval, _interval);
        }
    }

    public void Stop()
    {
        lock (_sync)
        {
            _generation++;
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>
    /// Dispose only stops the timer, so a later Start runs it again.
    /// </summary>
    public void Dispose() => Stop();

    private void OnElapsed(object state)
    {
        var generation = (int)state;
        var dispatcher = InfrastructureServices.UIThreadDispatcher;
        if (dispatcher == null)
        {
            RaiseTick(generation);
            return;
        }

        dispatcher.ExecuteAsync(() => RaiseTick(generation), "UIThreadTimer.Tick");
    }

    private void RaiseTick(int generation)
    {
        lock (_sync)
        {
            if (generation != _generation)
            {
                return;
            }
        }

        // The callback runs outside the lock, on the dispatcher thread when a dispatcher is set.
        _onTick();
    }
}
