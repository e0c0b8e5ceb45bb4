/*
 * Builds the create-price-alert sheet view model from a thread-safe chart context, a symbol
 * context and a main-thread drawing repository.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Chart.PriceAlerts;

public interface IChartCreatePriceAlertSheetViewModelFactory
{
    IChartCreatePriceAlertSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext, IMainThreadDrawingRepository mainThreadDrawingRepository);
}
