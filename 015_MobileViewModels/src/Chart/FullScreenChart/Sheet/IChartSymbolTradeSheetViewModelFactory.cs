/*
 * Builds the trade sheet from the shared chart context, a close-screen service and the symbol
 * context.
 */
using Mobile.Domain.Context;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IChartSymbolTradeSheetViewModelFactory
{
    IChartSymbolTradeSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext, ICloseScreenService closeScreenService, ISymbolContext symbolContext);
}
