namespace Core.Tools.Timers.ActiveStateMainThreadTimer;

/// <summary>
/// A main-thread timer meant for work that only matters while the application is active.
/// </summary>
public interface IActiveStateMainThreadTimer : IMainThreadTimer
{
}
