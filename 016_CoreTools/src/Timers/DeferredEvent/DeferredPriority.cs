/*
 * Selects the priority of a deferred event's main-thread timer; Low maps to low timer priority.
 */
namespace Core.Tools.Timers.DeferredEvent;

public enum DeferredPriority
{
    Low,
    Normal,
}
