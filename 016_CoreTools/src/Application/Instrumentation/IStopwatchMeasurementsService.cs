using Core.Tools.Application.Instrumentation.Log;

namespace Core.Tools.Application.Instrumentation;

/// <summary>
/// Times an operation: the measurement starts when Measure is called and is written to the given
/// logger, with the elapsed milliseconds, when the returned object is disposed.
/// </summary>
public interface IStopwatchMeasurementsService
{
    IDisposable Measure(ILogger logger, string operationName);
}
