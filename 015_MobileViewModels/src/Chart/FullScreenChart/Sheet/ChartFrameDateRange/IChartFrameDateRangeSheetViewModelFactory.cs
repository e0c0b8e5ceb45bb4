/*
 * Builds the date-range sheet from the shared chart context, the chart JSON context and the symbol
 * context.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFrameDateRangeSheetViewModelFactory
{
    IChartFrameDateRangeSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext);
}
