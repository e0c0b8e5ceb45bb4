namespace Core.Tools.Application.Instrumentation.Performance;

/// <summary>
/// A measure that no other measure encloses: the start of one thread's tree of measures.
/// </summary>
public interface IRootPerformanceMeasure : IPerformanceMeasure
{
}
