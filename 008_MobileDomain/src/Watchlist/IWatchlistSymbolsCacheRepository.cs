/*
 * Exposes the stored watchlist mementos, can clear them, and yields a memento for a symbol model.
 */
namespace Mobile.Domain.Watchlist;

public interface IWatchlistSymbolsCacheRepository
{
    IEnumerable<WatchlistSymbolMemento> Items { get; }

    void Clear();

    WatchlistSymbolMemento GetMemento(Symbols.ISymbol model);
}
