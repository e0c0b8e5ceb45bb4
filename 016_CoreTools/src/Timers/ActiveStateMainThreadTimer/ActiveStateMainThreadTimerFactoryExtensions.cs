namespace Core.Tools.Timers.ActiveStateMainThreadTimer;

public static class ActiveStateMainThreadTimerFactoryExtensions
{
    /// <summary>
    /// A timer already subscribed to onTick, with its interval set, started when isEnabled.
    /// </summary>
    public static IActiveStateMainThreadTimer CreateActiveStateMainThreadTimer(this IActiveStateMainThreadTimerFactory factory,
        Action onTick, TimeSpan interval, bool isEnabled = false, ScheduleMode scheduleMode = ScheduleMode.Periodic)
    {
        var timer = factory.Create(scheduleMode);
        timer.Interval = interval;
        timer.Tick += onTick;
        if (isEnabled)
        {
            timer.Start();
        }

        return timer;
    }
}
