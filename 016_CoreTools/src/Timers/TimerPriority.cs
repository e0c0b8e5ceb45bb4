/*
 * Selects the dispatcher priority that a main-thread timer's tick is queued with.
 */
namespace Core.Tools.Timers;

public enum TimerPriority
{
    Low,
    Normal,
}
