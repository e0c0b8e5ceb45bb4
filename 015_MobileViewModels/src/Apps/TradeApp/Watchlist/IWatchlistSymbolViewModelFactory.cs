/*
 * Creates the base row view model for one watchlist symbol wrapper.
 */
using Mobile.Domain.Watchlist;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IWatchlistSymbolViewModelFactory
{
    IWatchlistSymbolViewModelBase Create(IWatchlistSymbolWrapper wrapper);
}
