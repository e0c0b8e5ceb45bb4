namespace Core.Tools.Time;

public interface IStopwatchFactory
{
    /// <summary>
    /// A new stopwatch, not started.
    /// </summary>
    IStopwatch Create();
}
