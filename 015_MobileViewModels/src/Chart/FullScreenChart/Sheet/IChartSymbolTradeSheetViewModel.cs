/*
 * A disposable sheet that wraps the symbol trade-with-info view model.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Symbols.Trade;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IChartSymbolTradeSheetViewModel : IViewModel, IDisposable
{
    ISymbolTradeWithInfoViewModel SymbolTradeWithInfoViewModel { get; }
}
