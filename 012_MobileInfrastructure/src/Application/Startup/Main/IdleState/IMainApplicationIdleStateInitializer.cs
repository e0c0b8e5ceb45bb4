/*
 * Declares one parameterless void operation, ScheduleInit, with no task or result returned to
 * callers.
 */
namespace Mobile.Infrastructure.Application.Startup.Main.IdleState
{
    public interface IMainApplicationIdleStateInitializer
    {
        void ScheduleInit();
    }
}
