/*
 * Names the kinds of event a performance measure can be tagged with.
 */
namespace Core.Tools.Application.Instrumentation.Performance;

public enum PerformanceEventKind
{
    TraceEvent,
    Interval,
    Load,
    Transaction,
}
