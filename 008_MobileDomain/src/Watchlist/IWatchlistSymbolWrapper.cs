/*
 * A disposable holder whose current item can be replaced, signalled through SymbolItemChanged.
 */
namespace Mobile.Domain.Watchlist;

public interface IWatchlistSymbolWrapper : IDisposable
{
    IWatchlistSymbolItem WatchlistSymbolItem { get; }

    event Action SymbolItemChanged;
}
