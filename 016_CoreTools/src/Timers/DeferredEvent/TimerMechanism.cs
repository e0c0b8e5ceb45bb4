namespace Core.Tools.Timers.DeferredEvent;

/// <summary>
/// Where Raised is called: on the main thread, or on a thread-pool thread.
/// </summary>
public enum TimerMechanism
{
    Main,
    Background,
}
