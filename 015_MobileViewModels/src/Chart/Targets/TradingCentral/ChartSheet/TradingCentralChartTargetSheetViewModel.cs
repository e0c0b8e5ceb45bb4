using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;

/// <summary>
/// The full-screen chart's sheet of the selected Trading Central target: its content follows the selected target
/// (a tap on the chart's target level selects it and opens this sheet).
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ITradingCentralChartTargetSheetViewModel))]
public sealed class TradingCentralChartTargetSheetViewModel : ViewModel, ITradingCentralChartTargetSheetViewModel
{
    public TradingCentralChartTargetSheetViewModel(IThreadSafeChartContext threadSafeChartContext, ICloseScreenService closeScreenService,
        ISymbolContext symbolContext, ISelectedTargetService<ITradingCentralTarget> selectedTargetService,
        Func<ISymbolContext, ITargetContext<ITradingCentralTarget>, ICloseScreenService, ITargetActionSheetContentViewModel> contentViewModelFactory)
    {
        TargetActionSheetContentViewModel = contentViewModelFactory(symbolContext, selectedTargetService, closeScreenService);
    }

    public ITargetActionSheetContentViewModel TargetActionSheetContentViewModel { get; }

    public override void Dispose()
    {
        TargetActionSheetContentViewModel.Dispose();
        base.Dispose();
    }
}
