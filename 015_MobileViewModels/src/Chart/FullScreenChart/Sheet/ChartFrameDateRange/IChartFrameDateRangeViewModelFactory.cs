/*
 * Builds one date-range row for a given DateRanges value on the shared chart and JSON contexts.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFrameDateRangeViewModelFactory
{
    IChartFrameDateRangeViewModel Create(DateRanges dateRanges, IThreadSafeChartContext threadSafeChartContext, IChartJsonContext chartJsonContext);
}
