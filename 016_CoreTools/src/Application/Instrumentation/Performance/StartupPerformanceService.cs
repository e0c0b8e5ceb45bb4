/*
 * Builds a tree of timed measures for each thread while the application starts. Measure returns a
 * disposable measure whose parent is the measure still open on the calling thread. Disposing it
 * stops its stopwatch and makes the parent the thread's current measure again. Measures opened
 * with no parent become roots, which RootMeasures returns as a snapshot. Measures must be disposed
 * in reverse order of creation on their own thread for the nesting to hold.
 */
using System.Diagnostics;

namespace Core.Tools.Application.Instrumentation.Performance;

/// <summary>
/// Records how long the steps of the application's start take, as a tree of measures per thread.
/// Recording stops when the first window is shown (StopWindowShown); later measures run their
/// action but are not recorded.
/// </summary>
public sealed class StartupPerformanceService
{
    public static StartupPerformanceService Instance { get; } = new();

    private readonly object _sync = new();
    private readonly List<PerformanceMeasure> _rootMeasures = new();
    /// <summary>
    /// Holds the innermost open measure of each thread. A measure opened on a thread with nothing
    /// open becomes a root, even while other threads have open measures.
    /// </summary>
    private readonly ThreadLocal<PerformanceMeasure> _currentMeasure = new();
    private bool _isStopped;

    private StartupPerformanceService()
    {
    }

    public IReadOnlyList<IPerformanceMeasure> RootMeasures
    {
        get
        {
            lock (_sync)
            {
                // Returns a copy, so callers can enumerate it while other threads add roots.
                return _rootMeasures.ToArray();
            }
        }
    }

    public bool IsStopped
    {
        get
        {
            lock (_sync)
            {
                return _isStopped;
            }
        }
    }

    public IDisposable Measure(string name, PerformanceEventLevel level = PerformanceEventLevel.Normal,
        PerformanceEventKind kind = PerformanceEventKind.TraceEvent)
    {
        lock (_sync)
        {
            // Once stopped, no new measures are created, but measures that are already open still
            // time and finish normally.
            if (_isStopped)
            {
                return NoMeasure.Instance;
            }
        }

        var parent = _currentMeasure.Value;
        var measure = new PerformanceMeasure(this, name, level, kind, parent);
        if (parent == null)
        {
            lock (_sync)
            {
                _rootMeasures.Add(measure);
            }
        }

        _currentMeasure.Value = measure;
        return measure;
    }

    public void Measure(Action action, string name = null, PerformanceEventLevel level = PerformanceEventLevel.Normal,
        PerformanceEventKind kind = PerformanceEventKind.TraceEvent)
    {
        // With no name, the delegate's method name is used. The action runs even after stopping,
        // because the no-op disposable still wraps it.
        using (Measure(name ?? action.Method.Name, level, kind))
        {
            action();
        }
    }

    public void StopWindowShown()
    {
        lock (_sync)
        {
            _isStopped = true;
        }
    }

    private void OnFinished(PerformanceMeasure measure)
    {
        // The thread's pointer moves back only when its current measure is disposed. Disposing an
        // outer measure while an inner one is open, or disposing from another thread, leaves it
        // unchanged.
        if (_currentMeasure.Value == measure)
        {
            _currentMeasure.Value = (PerformanceMeasure)measure.Parent;
        }
    }

    private sealed class NoMeasure : IDisposable
    {
        public static readonly NoMeasure Instance = new();

        public void Dispose()
        {
        }
    }

    private sealed class PerformanceMeasure : IRootPerformanceMeasure, IDisposable
    {
        private readonly StartupPerformanceService _owner;
        private readonly List<IPerformanceMeasure> _innerMeasures = new();
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public PerformanceMeasure(StartupPerformanceService owner, string name, PerformanceEventLevel level,
            PerformanceEventKind kind, PerformanceMeasure parent)
        {
            _owner = owner;
            Name = name;
            OwnLevel = level;
            Kind = kind;
            Parent = parent;
            ThreadId = Environment.CurrentManagedThreadId;
            ThreadName = Thread.CurrentThread.Name;
            if (parent != null)
            {
                // The parent's list is locked because InnerMeasures may be read from another
                // thread while children are added.
                lock (parent._innerMeasures)
                {
                    parent._innerMeasures.Add(this);
                }
            }
        }

        public IPerformanceMeasure Parent { get; }

        public string Name { get; }

        public PerformanceEventKind Kind { get; }

        public PerformanceEventLevel OwnLevel { get; }

        /// <summary>
        /// Returns the highest level anywhere in the subtree, found by recursing through the
        /// children. A leaf returns its own level.
        /// </summary>
        public PerformanceEventLevel LevelWithChildren
        {
            get
            {
                var level = OwnLevel;
                foreach (var inner in InnerMeasures)
                {
                    if (inner.LevelWithChildren > level)
                    {
                        level = inner.LevelWithChildren;
                    }
                }

                return level;
            }
        }

        public IRootPerformanceMeasure RootMeasure => Parent == null ? this : Parent.RootMeasure;

        public IReadOnlyList<IPerformanceMeasure> InnerMeasures
        {
            get
            {
                lock (_innerMeasures)
                {
                    return _innerMeasures.ToArray();
                }
            }
        }

        public int ThreadId { get; }

        public string ThreadName { get; }

        public bool IsFinished => !_stopwatch.IsRunning;

        public double TotalElapsedSeconds => _stopwatch.Elapsed.TotalSeconds;

        /// <summary>
        /// Gives the share of the root's elapsed time. For example, a child at 0.5 s under a root
        /// at 2 s gives 25. The root gives 100, and a root with no elapsed time also gives 100
        /// instead of dividing by zero.
        /// </summary>
        public double TotalTimePercentage
        {
            get
            {
                var rootSeconds = RootMeasure.TotalElapsedSeconds;
                return rootSeconds <= 0 ? 100 : TotalElapsedSeconds * 100 / rootSeconds;
            }
        }

        public void Dispose()
        {
            // A second Dispose returns here, so OnFinished runs only once per measure.
            if (!_stopwatch.IsRunning)
            {
                return;
            }

            _stopwatch.Stop();
            _owner.OnFinished(this);
        }
    }
}
