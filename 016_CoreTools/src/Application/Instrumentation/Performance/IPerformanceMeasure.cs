namespace Core.Tools.Application.Instrumentation.Performance;

/// <summary>
/// One measured interval. A measure started while another is open on the same thread is its inner
/// measure.
/// </summary>
public interface IPerformanceMeasure
{
    string Name { get; }

    PerformanceEventKind Kind { get; }

    PerformanceEventLevel OwnLevel { get; }

    /// <summary>
    /// The highest level of this measure and all its inner measures.
    /// </summary>
    PerformanceEventLevel LevelWithChildren { get; }

    IRootPerformanceMeasure RootMeasure { get; }

    IReadOnlyList<IPerformanceMeasure> InnerMeasures { get; }

    int ThreadId { get; }

    string ThreadName { get; }

    bool IsFinished { get; }

    double TotalElapsedSeconds { get; }

    /// <summary>
    /// The share of the root measure's time, in percent.
    /// </summary>
    double TotalTimePercentage { get; }
}
