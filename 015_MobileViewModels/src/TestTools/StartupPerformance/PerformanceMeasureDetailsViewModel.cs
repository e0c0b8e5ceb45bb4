/*
 * Builds the detail view for one performance measure. It wraps the measure and each of its inner
 * measures in view models from the same factory, formats the measure's backtrace, and splits its
 * total time into time spent in inner measures and the rest. All values are computed once in the
 * constructor and exposed through read-only properties. Dispose releases the view models created
 * here.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;
using Core.Container;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.Extensions;
using System;
using System.Linq;

namespace Mobile.ViewModels.TestTools.StartupPerformance;

[Export(InstanceKind.Transient, typeof(IPerformanceMeasureDetailsViewModel))]
public class PerformanceMeasureDetailsViewModel : ViewModel, IPerformanceMeasureDetailsViewModel
{
    public PerformanceMeasureDetailsViewModel(
        IPerformanceMeasure performanceMeasure,
        IPerformanceMeasuresFormattingService performanceMeasuresFormattingService,
        IPerformanceMeasureViewModelFactory performanceMeasureViewModelFactory)
    {
        MeasureViewModel = performanceMeasureViewModelFactory.Create(performanceMeasure);
        Backtrace = performanceMeasuresFormattingService.FormatBacktrace(performanceMeasure);

        var innerMeasuresTime = 0D;
        // An empty InnerMeasures leaves innerMeasuresTime at 0, so own time equals the total and
        // the inner-time text is empty.
        HasInnerMeasures = performanceMeasure.InnerMeasures.Count > 0;

        if (HasInnerMeasures)
        {
            // Inner measures are ordered slowest first, by TotalElapsedSeconds.
            InnerMeasureViewModels = performanceMeasure.InnerMeasures.OrderByDescending(measure => measure.TotalElapsedSeconds)
                .Select(performanceMeasureViewModelFactory.Create).ToArray();
            innerMeasuresTime = performanceMeasure.InnerMeasures.Sum(measure => measure.TotalElapsedSeconds) * 1000;
            InnerMeasuresTimeFormatted = $"{innerMeasuresTime:0.#} ms";
        }
        else
        {
            InnerMeasureViewModels = Array.Empty<IPerformanceMeasureViewModel>();
            InnerMeasuresTimeFormatted = string.Empty;
        }

        // Seconds are converted to milliseconds before subtracting. For example, a total of 0.5 s
        // with inner measures of 0.1 s and 0.2 s gives 500 - 300 = 200, shown as "200 ms". The
        // "0.#" format keeps at most one decimal, so 12.34 shows as "12.3 ms".
        var ownTime = performanceMeasure.TotalElapsedSeconds * 1000 - innerMeasuresTime;
        OwnTimeFormatted = $"{ownTime:0.#} ms";
    }

    public string InnerMeasuresTimeFormatted { get; }
    public bool HasInnerMeasures { get; }
    public string OwnTimeFormatted { get; }
    public string Backtrace { get; }
    public string AnalyticScreenId => "PerformanceMeasureDetails";
    public string Title => MeasureViewModel.Title;
    public IPerformanceMeasureViewModel MeasureViewModel { get; }
    public IPerformanceMeasureViewModel[] InnerMeasureViewModels { get; }

    public override void Dispose()
    {
        MeasureViewModel.Dispose();
        InnerMeasureViewModels.DisposeAll();

        base.Dispose();
    }
}
