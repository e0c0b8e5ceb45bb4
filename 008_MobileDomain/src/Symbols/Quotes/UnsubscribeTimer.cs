/*
 * A one-shot timer for a single item. It starts at once with the delay from
 * IUnsubscriptionDelayService, and on its first tick it raises Tick with the item and stops
 * itself. Stop detaches the handler and disposes the timer, and it can also be called before the
 * tick.
 */
using Core.Tools.Extensions;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Domain.Symbols.Quotes;

public class UnsubscribeTimer<T> : IUnsubscribeTimer<T>
{
    public event Action<T>? Tick;

    private readonly T _symbol;
    private readonly IPowerConsumingMainThreadTimer? _timer;

    public UnsubscribeTimer(
        T symbol,
        IPowerConsumingMainThreadTimerFactory timerFactory,
        IUnsubscriptionDelayService unsubscriptionDelayService
    )
    {
        _symbol = symbol;
        _timer = timerFactory.Create(OnTick, unsubscriptionDelayService.Delay, isEnabled: true);
    }

    public void Stop()
    {
        if (_timer == null)
        {
            return;
        }
        _timer.Tick -= OnTick;
        _timer?.Dispose();
    }
    
    private void OnTick()
    {
        Tick.Raise(_symbol);
        Stop();
    }
}
