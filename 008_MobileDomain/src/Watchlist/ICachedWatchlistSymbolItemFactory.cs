/*
 * Builds a cached watchlist symbol item from a stored WatchlistSymbolMemento.
 */
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Watchlist
{
    public interface ICachedWatchlistSymbolItemFactory
    {
        CachedWatchlistSymbolItem CreateCachedSymbol(WatchlistSymbolMemento memento);
    }
}
