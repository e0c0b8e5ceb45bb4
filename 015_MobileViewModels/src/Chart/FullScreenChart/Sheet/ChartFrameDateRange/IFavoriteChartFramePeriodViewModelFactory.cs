/*
 * Builds one favourite-period row for a given ChartFramePeriod on the shared chart and JSON
 * contexts.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.ChartFrames;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IFavoriteChartFramePeriodViewModelFactory
{
    IFavoriteChartFramePeriodViewModel Create(ChartFramePeriod chartFramePeriod, IThreadSafeChartContext threadSafeChartContext, IChartJsonContext chartJsonContext);
}
