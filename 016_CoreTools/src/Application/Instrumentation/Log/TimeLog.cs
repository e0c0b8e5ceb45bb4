using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Core.Tools.Application.Instrumentation.Log;

/// <summary>
/// Logs how long a block takes: Start returns a scope that, when disposed, writes the owner's type,
/// the mark and the elapsed milliseconds to the log (and, while sampling is on, to PerformanceSampling).
/// </summary>
public static class TimeLog
{
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger(nameof(TimeLog));

    public static IDisposable Start(object owner, string mark = null, [global::System.Runtime.CompilerServices.CallerMemberName] string caller = null) =>
        new Scope($"{owner?.GetType().Name ?? "null"}.{caller} {mark}".TrimEnd(), Stopwatch.StartNew());

    private sealed class Scope : IDisposable
    {
        private readonly string _name;
        private readonly Stopwatch _stopwatch;
        private bool _isDisposed;

        public Scope(string name, Stopwatch stopwatch)
        {
            _name = name;
            _stopwatch = stopwatch;
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            _stopwatch.Stop();
            Logger.Debug($"{_name} took {_stopwatch.Elapsed.TotalMilliseconds:0.#} ms");
            Performance.PerformanceSampling.Add(_name, _stopwatch.Elapsed);
        }
    }
}
