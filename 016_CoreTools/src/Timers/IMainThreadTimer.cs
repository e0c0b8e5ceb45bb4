namespace Core.Tools.Timers;

/// <summary>
/// A timer whose Tick is raised on the main thread.
/// </summary>
public interface IMainThreadTimer : IDisposable
{
    TimeSpan Interval { get; set; }

    bool IsStarted { get; }

    event Action Tick;

    void Start();

    void Stop();
}
