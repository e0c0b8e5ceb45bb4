using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;

/// <summary>
/// The full-screen chart's sheet of the selected Trading Central target; its interface asks for no members of its own.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ITradingCentralChartTargetSheetViewModel))]
public sealed class TradingCentralChartTargetSheetViewModel : ViewModel, ITradingCentralChartTargetSheetViewModel
{
    public TradingCentralChartTargetSheetViewModel(IThreadSafeChartContext threadSafeChartContext, ICloseScreenService closeScreenService,
        ISymbolContext symbolContext)
    {
    }
}
