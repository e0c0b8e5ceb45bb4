/*
 * Cache of per-symbol quotes keyed by symbol id. It can create quotes from a watchlist memento,
 * get or add writable quotes, try a lookup, and remove an entry.
 */
using Mobile.Domain.Watchlist;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface ICachedQuotesStorage
    {
        ISymbolQuotes CreateAndAddQuotes(WatchlistSymbolMemento memento);

        IWritableSymbolQuotesWithDigitsUpdate GetOrAddQuotes(long symbolId);

        /// <summary>
        /// A true result guarantees that the out value is not null.
        /// </summary>
        bool TryGetCachedQuotes(long symbolId, [NotNullWhen(returnValue: true)] out IWritableSymbolQuotesWithDigitsUpdate symbolQuotes);

        bool RemoveSymbolQuotes(long symbolId);
    }
}
