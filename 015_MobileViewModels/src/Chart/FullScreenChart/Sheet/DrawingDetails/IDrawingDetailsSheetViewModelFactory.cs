/*
 * Creates a drawing details sheet from a chart's thread-safe context, drawing repository, frame
 * period and JSON contexts.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

public interface IDrawingDetailsSheetViewModelFactory
{
    IDrawingDetailsSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
}
