/*
 * Creates a calculation settings sheet bound to a chart's context, drawing repository and symbol.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

public interface ICalculationSettingsSheetViewModelFactory
{
    ICalculationSettingsSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository, ISymbolContext symbolContext);
}
