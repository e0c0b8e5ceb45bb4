using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;

public interface ITradingCentralChartTargetSheetViewModelFactory
{
    /// <summary>
    /// The close-screen service is shared with the other sheets of the same chart screen.
    /// </summary>
    ITradingCentralChartTargetSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext, ICloseScreenService closeScreenService, ISymbolContext symbolContext);
}
