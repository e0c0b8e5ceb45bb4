namespace Core.Tools.Timers.PowerConsumingTimer;

/// <summary>
/// A main-thread timer that keeps ticking while the application is in the background.
/// </summary>
public interface IPowerConsumingMainThreadTimer : IMainThreadTimer
{
}
