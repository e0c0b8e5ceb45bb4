/*
 * Creates watchlist items either from a stored memento or from a symbol model.
 */
namespace Mobile.Domain.Watchlist;

public interface IWatchlistSymbolItemFactory
{
    IWatchlistSymbolItem CreateCachedSymbol(WatchlistSymbolMemento memento);

    IWatchlistSymbolItem CreateServerSymbol(Symbols.ISymbol symbolModel);
}
