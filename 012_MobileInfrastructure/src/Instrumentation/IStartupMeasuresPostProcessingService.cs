/*
 * Declares processing of a sequence of root IPerformanceMeasure values together with a total
 * elapsed time, given in seconds as a double.
 */
using System.Collections.Generic;
using Core.Tools.Application.Instrumentation.Performance;

namespace Mobile.Infrastructure.Instrumentation
{
    public interface IStartupMeasuresPostProcessingService
    {
        void Process(IEnumerable<IPerformanceMeasure> rootMeasures, double totalElapsedSeconds);
    }
}
