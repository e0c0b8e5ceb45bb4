/*
 * Read-write flag recording whether the popular-market watchlist has been removed.
 */
namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

public interface IWatchlistCollectionStateProvider
{
    public bool HasPopularMarketWatchlistBeenRemoved { get; set; }
}
