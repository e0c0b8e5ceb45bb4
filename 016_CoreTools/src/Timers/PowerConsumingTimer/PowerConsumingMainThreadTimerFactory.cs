/*
 * Singleton factory for MainThreadTimer. The second overload sets the interval, subscribes onTick,
 * and starts the timer only when isEnabled is true; otherwise the caller must call Start. The
 * first overload leaves the interval at zero.
 */
using Core.Container;

namespace Core.Tools.Timers.PowerConsumingTimer;

[Export(typeof(IPowerConsumingMainThreadTimerFactory), InstanceKind.Singleton)]
public class PowerConsumingMainThreadTimerFactory : IPowerConsumingMainThreadTimerFactory
{
    public IPowerConsumingMainThreadTimer Create(ScheduleMode scheduleMode = ScheduleMode.Periodic) => new MainThreadTimer(scheduleMode);

    public IPowerConsumingMainThreadTimer Create(Action onTick, TimeSpan interval, bool isEnabled = false,
        TimerPriority priority = TimerPriority.Normal, ScheduleMode scheduleMode = ScheduleMode.Periodic)
    {
        var timer = new MainThreadTimer(scheduleMode, priority) { Interval = interval };
        timer.Tick += onTick;
        if (isEnabled)
        {
            timer.Start();
        }

        return timer;
    }
}
