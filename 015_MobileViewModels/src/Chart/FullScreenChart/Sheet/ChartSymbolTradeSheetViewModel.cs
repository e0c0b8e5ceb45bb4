using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Trade;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

/// <summary>
/// The full-screen chart's trade sheet: the chart symbol's trade panel with its info, trades counted as chart quick
/// trading (made through IChartSymbolTradeSheetViewModelFactory, whose close-screen service the panel does not need).
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartSymbolTradeSheetViewModel))]
public sealed class ChartSymbolTradeSheetViewModel : ViewModel, IChartSymbolTradeSheetViewModel
{
    public ChartSymbolTradeSheetViewModel(IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext,
        ISymbolTradeWithInfoViewModelFactory symbolTradeWithInfoViewModelFactory)
    {
        SymbolTradeWithInfoViewModel = symbolTradeWithInfoViewModelFactory.Create(threadSafeChartContext, symbolContext,
            FavoriteButtonStatus.Enabled, StatusButtonStatus.Enabled, MethodNames.ChartQuickTrading);
    }

    public ISymbolTradeWithInfoViewModel SymbolTradeWithInfoViewModel { get; }

    public override void Dispose()
    {
        SymbolTradeWithInfoViewModel.Dispose();
        base.Dispose();
    }
}
