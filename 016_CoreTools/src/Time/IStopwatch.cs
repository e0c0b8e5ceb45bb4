/*
 * Abstraction of a stopwatch whose elapsed time is read as a TimeSpan or as whole milliseconds.
 */
namespace Core.Tools.Time;

public interface IStopwatch
{
    TimeSpan Elapsed { get; }

    long ElapsedMilliseconds { get; }

    void Start();

    void Stop();
}
