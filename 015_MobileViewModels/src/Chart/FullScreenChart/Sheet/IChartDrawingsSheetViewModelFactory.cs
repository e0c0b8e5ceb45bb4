/*
 * Builds the drawings sheet from the shared chart context, the drawing repository, the
 * frame-period context and the symbol context.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IChartDrawingsSheetViewModelFactory
{
    IChartDrawingsSheetViewModel Create(
        IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext,
        ISymbolContext symbolContext);
}
