/*
 * Compares an old and a new frame period and returns a bool.
 */
namespace Mobile.Domain.ChartFrames;

public interface IIsChartFramePeriodChangedToHeikinAshiService
{
	bool IsChartFramePeriodChangedToHeikinAshi(ChartFramePeriod oldChartFramePeriod, ChartFramePeriod newChartFramePeriod);
}
