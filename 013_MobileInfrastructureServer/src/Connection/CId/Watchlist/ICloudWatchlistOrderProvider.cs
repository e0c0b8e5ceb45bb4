/*
 * Holds the current cloud watchlist order, set up from loaded orders, watchlists and a broker name
 * through a returned promise. Updated signals changes, and the order can fill sort positions into
 * watchlist models or be compared.
 */
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

public interface ICloudWatchlistOrderProvider
{
    CIdCloudWatchlistOrder WatchlistOrder { get; }

    IPromise<PromiseResult> Setup( IList<CIdCloudWatchlistOrder> watchlistOrderList, IList<CIdCloudWatchlist> watchlists, string immutableSimplifiedBrokerName );
    event Action Updated;
    void FillWatchListsSortOrder( IDictionary<string, DynamicWatchlistModel> watchlistModels );
    bool AreEqualTo( CIdCloudWatchlistOrder cIdCloudWatchlistOrder );
}
