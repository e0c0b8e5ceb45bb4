/*
 * Turns a persisted WatchlistSymbolMemento into a CachedWatchlistSymbolItem. Quotes are created
 * from the memento and added to the cached quotes storage. The saved symbol state goes through the
 * actualizer, and the remaining memento fields are copied unchanged. Each call creates and adds a
 * new quotes entry.
 */
using Core.Container;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Watchlist
{
    [Export(typeof(ICachedWatchlistSymbolItemFactory))]
    public class CachedWatchlistSymbolItemFactory : ICachedWatchlistSymbolItemFactory
    {
        private readonly ICachedQuotesStorage _cachedQuotesStorage;
        private readonly ICachedWatchlistSymbolStateActualizer _cachedWatchlistSymbolStateActualizer;

        public CachedWatchlistSymbolItemFactory(ICachedQuotesStorage cachedQuotesStorage, ICachedWatchlistSymbolStateActualizer cachedWatchlistSymbolStateActualizer)
        {
            _cachedQuotesStorage = cachedQuotesStorage;
            _cachedWatchlistSymbolStateActualizer = cachedWatchlistSymbolStateActualizer;
        }

        public CachedWatchlistSymbolItem CreateCachedSymbol(WatchlistSymbolMemento memento)
        {
            // The item created below subscribes to these quotes, so disposing the item releases
            // those subscriptions.
            var symbolQuotes = _cachedQuotesStorage.CreateAndAddQuotes(memento);
            // The state passed to the item is whatever the actualizer returns for this name and
            // stored state, which may differ from memento.SymbolState.
            var symbolState = _cachedWatchlistSymbolStateActualizer.GetActualizedSymbolState(memento.SymbolName, memento.SymbolState);
            return new CachedWatchlistSymbolItem(memento.SymbolName, memento.SymbolId, symbolState, memento.DailyChangeInPips, memento.DailyChangeInPercentage,
                                                 memento.SortOrder, symbolQuotes);
        }
    }
}
