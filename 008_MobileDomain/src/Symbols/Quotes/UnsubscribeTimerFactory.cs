/*
 * Creates one unsubscribe timer per item and hands each the same timer factory and delay service,
 * so every timer uses one delay source. Each Create call starts a new timer right away.
 */
using Core.Container;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Domain.Symbols.Quotes;

[Export(instanceKind: InstanceKind.Multiple, typeof(IUnsubscribeTimerFactory))]
public class UnsubscribeTimerFactory : IUnsubscribeTimerFactory
{
    private readonly IPowerConsumingMainThreadTimerFactory _timerFactory;
    private readonly IUnsubscriptionDelayService _delayService;

    public UnsubscribeTimerFactory(
        IPowerConsumingMainThreadTimerFactory timerFactory,
        IUnsubscriptionDelayService delayService
    )
    {
        _timerFactory = timerFactory;
        _delayService = delayService;
    }

    public IUnsubscribeTimer<T> Create<T>(T symbol)
    {
        return new UnsubscribeTimer<T>(symbol, _timerFactory, _delayService);
    }
}
