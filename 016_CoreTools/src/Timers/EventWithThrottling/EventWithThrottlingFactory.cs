/*
 * Singleton factory that builds a ThrottledEvent from the interval, the first-raise flag and the
 * main-thread timer priority, which is normal unless stated.
 */
using Core.Container;

namespace Core.Tools.Timers.EventWithThrottling;

[Export(InstanceKind.Singleton, typeof(IEventWithThrottlingFactory))]
public class EventWithThrottlingFactory : IEventWithThrottlingFactory
{
    public IEventWithThrottling Create(TimeSpan interval, bool raiseFirstImmediately, TimerPriority priority = TimerPriority.Normal)
    {
        return new ThrottledEvent(interval, raiseFirstImmediately, priority);
    }
}
