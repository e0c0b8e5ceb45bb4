/*
 * Singleton factory for DeferredEvent. By default every request restarts the delay on the
 * main-thread timer at normal priority; the two-argument overload keeps that unlimited restart
 * count and only picks the priority.
 */
using Core.Container;

namespace Core.Tools.Timers.DeferredEvent;

[Export(InstanceKind.Singleton, typeof(IDeferredEventsFactory))]
public class DeferredEventsFactory : IDeferredEventsFactory
{
    public IDeferredEvent Create(TimeSpan delay, int maxScheduledTickCount = int.MaxValue, DeferredPriority priority = DeferredPriority.Normal,
        TimerMechanism timerMechanism = TimerMechanism.Main)
    {
        return new DeferredEvent(delay, maxScheduledTickCount, priority, timerMechanism);
    }

    public IDeferredEvent Create(TimeSpan delay, DeferredPriority priority)
    {
        return new DeferredEvent(delay, int.MaxValue, priority, TimerMechanism.Main);
    }
}
