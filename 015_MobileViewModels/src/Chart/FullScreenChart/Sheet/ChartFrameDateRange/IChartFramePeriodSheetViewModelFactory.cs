/*
 * Builds the period sheet from the shared chart context, the frame-period context and the chart
 * JSON context.
 */
using Mobile.AlgoModel.Chart;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFramePeriodSheetViewModelFactory
{
    IChartFramePeriodSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
}
