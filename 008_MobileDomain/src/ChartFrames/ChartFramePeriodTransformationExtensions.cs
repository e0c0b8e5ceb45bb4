/*
 * Returns the TimeFrame of standard and Heikin Ashi periods, and null for every other period, so
 * callers can test whether a period is time-based.
 */
using Mobile.Domain.TrendBars;

namespace Mobile.Domain.ChartFrames;

public static class ChartFramePeriodTransformationExtensions
{
    public static TimeFrame? ToTimeFrameOrNull(this ChartFramePeriod chartFramePeriod)
    {
        return chartFramePeriod switch
        {
            StandardTimeFramePeriod standardTimeFramePeriod => standardTimeFramePeriod.Value,
            HeikinAshiTimeFramePeriod heikinAshiTimeFramePeriod => heikinAshiTimeFramePeriod.Value,
            _ => null
        };
    }
}
