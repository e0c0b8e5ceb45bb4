/*
 * The four listed modes fire once per Start; any other mode, such as Periodic, repeats.
 */
namespace Core.Tools.Timers;

public static class ScheduleModeExtensions
{
    public static bool IsOneShot(this ScheduleMode scheduleMode) =>
        scheduleMode is ScheduleMode.OneShot or ScheduleMode.OneShotPostpone or ScheduleMode.OnceSinceLastTime or ScheduleMode.AfterEvent;
}
