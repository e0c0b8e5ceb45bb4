/*
 * Startup performance log with an Initialize step and a ready status. It exposes a full text
 * report, measures grouped as critical, bootstrapper, UI, hotspots and unfinished, and the total
 * measured time.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Instrumentation;

public interface IStartupPerformanceLogService : IReadyStatusProvider
{
    string FullReport { get; }
    IReadOnlyList<IPerformanceMeasure> CriticalEvents { get; }
    IReadOnlyList<IPerformanceMeasure> BootstrapperEvents { get; }
    IReadOnlyList<IPerformanceMeasure> UIEvents { get; }
    IReadOnlyList<IPerformanceMeasure> Hotspots { get; }
    IReadOnlyList<IPerformanceMeasure> UnfinishedMeasures { get; }
    TimeSpan TotalMeasuredTime { get; }
            
    void Initialize();
}
