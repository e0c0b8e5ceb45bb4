/*
 * Ready-status provider that adjusts watchlists for a symbol and an optional asset class. The
 * array, annotated as holding no null items, names the watchlists where the symbol should be.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Watchlist;
using JetBrains.Annotations;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists;

public interface ISymbolInWatchlistsAdjustService : IReadyStatusProvider
{
    void AdjustWatchlistsWithSymbol(string symbolName, string? assetClassName, [ItemNotNull] IDynamicWatchlistModel[] watchlistsWhereSymbolShouldBe);
}
