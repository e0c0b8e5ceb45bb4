/*
 * Symbol row used while editing a watchlist. Its sort-order moves are made relative to a target
 * symbol, and each reports success as a bool.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IEditWatchlistSymbolViewModel : IWatchlistSymbolViewModelBase
{
    IIncludableSymbolViewModel IncludableSymbolViewModel { get; }

    bool TrySetSortOrderBefore(int sortOrder, string targetSymbol);
    bool TrySetSortOrderAfter(int sortOrder, string targetSymbol);
}
