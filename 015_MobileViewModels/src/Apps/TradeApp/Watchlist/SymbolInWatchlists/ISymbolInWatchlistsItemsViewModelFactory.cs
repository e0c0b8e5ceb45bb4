/*
 * Builds the check-box items for a symbol name. The array is annotated as holding no nulls.
 */
using JetBrains.Annotations;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists;

public interface ISymbolInWatchlistsItemsViewModelFactory
{
    [ItemNotNull]
    ISymbolInWatchlistsItemViewModel[] Create(string symbolName);
}
