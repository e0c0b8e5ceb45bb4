/*
 * Returns true only on a switch into Heikin Ashi: the new period must be Heikin Ashi and the old
 * one must not be, so a change from Heikin Ashi to Heikin Ashi gives false.
 */
using Core.Container;

namespace Mobile.Domain.ChartFrames;

[Export(typeof(IIsChartFramePeriodChangedToHeikinAshiService))]
public sealed class IsChartFramePeriodChangedToHeikinAshiService : IIsChartFramePeriodChangedToHeikinAshiService
{
    public bool IsChartFramePeriodChangedToHeikinAshi(ChartFramePeriod oldChartFramePeriod, ChartFramePeriod newChartFramePeriod) 
    {
        return newChartFramePeriod is HeikinAshiTimeFramePeriod && oldChartFramePeriod is not HeikinAshiTimeFramePeriod;
    }
}
