/*
 * Singleton factory that gives each caller a new normal-priority MainThreadTimer, periodic unless
 * another mode is passed.
 */
using Core.Container;

namespace Core.Tools.Timers.ActiveStateMainThreadTimer;

[Export(typeof(IActiveStateMainThreadTimerFactory), InstanceKind.Singleton)]
public class ActiveStateMainThreadTimerFactory : IActiveStateMainThreadTimerFactory
{
    public IActiveStateMainThreadTimer Create(ScheduleMode scheduleMode = ScheduleMode.Periodic) => new MainThreadTimer(scheduleMode);
}
