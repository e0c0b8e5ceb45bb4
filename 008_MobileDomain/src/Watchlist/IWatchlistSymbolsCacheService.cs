/*
 * Records per-item changes to the watchlist cache, one method per field, and Save is called
 * separately once the updates are made. Each update method names the item it applies to, but Save
 * takes no item.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Domain.Watchlist
{
    public interface IWatchlistSymbolsCacheService
    {
        void UpdateBid(IWatchlistSymbolItem watchlistSymbolItem, decimal bid);

        void UpdateBidDirection(IWatchlistSymbolItem watchlistSymbolItem, TrendDirection bidDirection);

        void UpdateAsk(IWatchlistSymbolItem watchlistSymbolItem, decimal ask);

        void UpdateAskDirection(IWatchlistSymbolItem watchlistSymbolItem, TrendDirection askDirection);

        void UpdateHigh(IWatchlistSymbolItem watchlistSymbolItem, decimal high);

        void UpdateLow(IWatchlistSymbolItem watchlistSymbolItem, decimal low);

        /// <summary>
        /// Open is nullable here, unlike bid, ask, high and low, which matches the nullable Open on
        /// the item.
        /// </summary>
        void UpdateOpen(IWatchlistSymbolItem watchlistSymbolItem, decimal? open);

        void UpdateSortOrder(IWatchlistSymbolItem watchlistSymbolItem, int sortOrder);

        /// <summary>
        /// Daily change is given as two values together, a pip deviation and a percentage
        /// deviation.
        /// </summary>
        void UpdateDailyChange(IWatchlistSymbolItem watchlistSymbolItem, decimal priceDeviationInPips, decimal priceDeviationInPercentage);

        void UpdateSymbolStatus(IWatchlistSymbolItem watchlistSymbolItem, SymbolState symbolState);

        void Save();
    }
}
