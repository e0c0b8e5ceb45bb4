namespace Core.Tools.Timers.PowerConsumingTimer;

public interface IPowerConsumingMainThreadTimerFactory
{
    IPowerConsumingMainThreadTimer Create(ScheduleMode scheduleMode = ScheduleMode.Periodic);

    /// <summary>
    /// A timer already subscribed to onTick, with its interval set, started when isEnabled.
    /// </summary>
    IPowerConsumingMainThreadTimer Create(Action onTick, TimeSpan interval, bool isEnabled = false,
        TimerPriority priority = TimerPriority.Normal, ScheduleMode scheduleMode = ScheduleMode.Periodic);
}
