namespace Core.Tools.Timers.DeferredEvent;

public interface IDeferredEventsFactory
{
    /// <summary>
    /// maxScheduledTickCount is how many requests may postpone one pending raise; 1 raises once
    /// per delay however often it is asked.
    /// </summary>
    IDeferredEvent Create(TimeSpan delay, int maxScheduledTickCount = int.MaxValue, DeferredPriority priority = DeferredPriority.Normal,
        TimerMechanism timerMechanism = TimerMechanism.Main);

    IDeferredEvent Create(TimeSpan delay, DeferredPriority priority);
}
