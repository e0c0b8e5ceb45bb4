/*
 * Creates timers in the given schedule mode, periodic by default.
 */
namespace Core.Tools.Timers.ActiveStateMainThreadTimer;

public interface IActiveStateMainThreadTimerFactory
{
    IActiveStateMainThreadTimer Create(ScheduleMode scheduleMode = ScheduleMode.Periodic);
}
