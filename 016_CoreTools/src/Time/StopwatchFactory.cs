/*
 * Singleton registered in the container. Every Create returns a new System.Diagnostics.Stopwatch
 * behind IStopwatch; it starts stopped, and each member forwards directly to the framework
 * stopwatch.
 */
using Core.Container;

namespace Core.Tools.Time;

[Export(typeof(IStopwatchFactory), InstanceKind.Singleton)]
public class StopwatchFactory : IStopwatchFactory
{
    public IStopwatch Create() => new SystemStopwatch();

    private sealed class SystemStopwatch : IStopwatch
    {
        private readonly global::System.Diagnostics.Stopwatch _stopwatch = new();

        public TimeSpan Elapsed => _stopwatch.Elapsed;

        public long ElapsedMilliseconds => _stopwatch.ElapsedMilliseconds;

        public void Start() => _stopwatch.Start();

        public void Stop() => _stopwatch.Stop();
    }
}
