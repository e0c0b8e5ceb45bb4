namespace Core.Tools.Timers.DeferredEvent;

/// <summary>
/// Collapses many requests into one Raised: RaiseIfNeeded asks for a raise after the delay; more
/// requests within the delay postpone it, up to the factory's count of postponements.
/// </summary>
public interface IDeferredEvent : IDisposable
{
    event Action Raised;

    void RaiseIfNeeded();
}
