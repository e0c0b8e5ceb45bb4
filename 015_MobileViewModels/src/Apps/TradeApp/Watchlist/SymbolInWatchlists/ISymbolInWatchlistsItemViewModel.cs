/*
 * Check-box item tied to a dynamic watchlist model, which may be null.
 */
using Mobile.Domain.CId.Watchlist;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists;

public interface ISymbolInWatchlistsItemViewModel : ICheckBoxItemViewModel
{
    IDynamicWatchlistModel? WatchlistModel { get; }
}
