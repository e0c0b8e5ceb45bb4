/*
 * Builds a symbol wrapper starting from a stored watchlist memento.
 */
namespace Mobile.Domain.Watchlist;

public interface IWatchlistSymbolWrapperFactory
{
    IWatchlistSymbolWrapper Create(WatchlistSymbolMemento memento);
}
