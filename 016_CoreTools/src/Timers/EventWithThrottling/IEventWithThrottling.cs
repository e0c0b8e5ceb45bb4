namespace Core.Tools.Timers.EventWithThrottling;

/// <summary>
/// Raises at most once per interval: RaiseIfNeeded asks for a raise, and requests made while one is
/// pending are merged into it.
/// </summary>
public interface IEventWithThrottling : IDisposable
{
    event Action Raised;

    void RaiseIfNeeded();
}
