using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TrendBars;

namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// The time-based periods the period selector offers: every standard time frame, shortest first,
/// then the same time frames as Heikin-Ashi periods.
/// </summary>
public static class ChartFramePeriodsForPeriodSelector
{
    private static readonly TimeFrame[] TimeFramesByLength = System.Enum.GetValues<TimeFrame>()
        .Distinct()
        .OrderBy(timeFrame => timeFrame.GetLengthInMinutes())
        .ToArray();

    public static IReadOnlyList<ChartFramePeriod> Items { get; } = TimeFramesByLength
        .Select(timeFrame => (ChartFramePeriod)new StandardTimeFramePeriod(timeFrame))
        .Concat(TimeFramesByLength.Select(timeFrame => new HeikinAshiTimeFramePeriod(timeFrame)))
        .ToArray();
}
