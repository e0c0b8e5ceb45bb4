/*
 * Reads cached trading intervals by symbol name, which may be null, and fills the cache
 * asynchronously from a set of symbols.
 */
namespace Mobile.Domain.Watchlist;

public interface IWatchlistSymbolsTradingIntervalsCacheService
{
    WatchlistSymbolTradingIntervalsMemento? GetTradingIntervalsMemento(string symbolName);

    Task SetTradingIntervalsCacheAsync(IEnumerable<Symbols.ISymbol> symbols);
}
