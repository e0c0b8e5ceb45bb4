using Core.Container;
using Mobile.Domain.Watchlist;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

/// <summary>
/// Makes a watchlist row: a row with live quotes and a spark chart.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IWatchlistSymbolViewModelFactory))]
public sealed class WatchlistSymbolViewModelFactory : IWatchlistSymbolViewModelFactory
{
    private readonly Func<IWatchlistSymbolWrapper, IWatchlistSymbolWithSparkChartViewModel> _rowFactory;

    public WatchlistSymbolViewModelFactory(Func<IWatchlistSymbolWrapper, IWatchlistSymbolWithSparkChartViewModel> rowFactory)
    {
        _rowFactory = rowFactory;
    }

    public IWatchlistSymbolViewModelBase Create(IWatchlistSymbolWrapper wrapper) => _rowFactory(wrapper);
}
