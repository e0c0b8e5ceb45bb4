/*
 * Given a symbol name and its current state, returns the state to use.
 */
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Watchlist
{
    public interface ICachedWatchlistSymbolStateActualizer
    {
        SymbolState GetActualizedSymbolState(string symbolName, SymbolState currentSymbolState);
    }
}
