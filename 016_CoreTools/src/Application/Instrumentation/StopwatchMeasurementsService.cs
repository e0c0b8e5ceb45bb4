/*
 * Times an operation from the call to Measure until the returned object is disposed. It then logs
 * the operation's name and the elapsed milliseconds at Info level to the given logger.
 */
using System.Diagnostics;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Core.Tools.Application.Instrumentation;

[Export(InstanceKind.Singleton, typeof(IStopwatchMeasurementsService))]
public class StopwatchMeasurementsService : IStopwatchMeasurementsService
{
    public IDisposable Measure(ILogger logger, string operationName)
    {
        return new Measurement(logger, operationName);
    }

    private sealed class Measurement : IDisposable
    {
        private readonly ILogger _logger;
        private readonly string _operationName;
        /// <summary>
        /// The start time is taken when Measure constructs the measurement.
        /// </summary>
        private readonly long _startTimestamp = Stopwatch.GetTimestamp();
        private bool _disposed;

        public Measurement(ILogger logger, string operationName)
        {
            _logger = logger;
            _operationName = operationName;
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            // Logged only once. For example, 1234.6 ms is written as "Load took 1235 ms".
            var elapsed = Stopwatch.GetElapsedTime(_startTimestamp);
            _logger.Info($"{_operationName} took {elapsed.TotalMilliseconds:0} ms");
        }
    }
}
