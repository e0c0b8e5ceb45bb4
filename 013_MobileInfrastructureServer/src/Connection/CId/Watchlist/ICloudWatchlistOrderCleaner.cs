/*
 * Cleans a list of watchlist orders against one valid order key, and reports readiness through
 * IReadyStatusProvider.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

public interface ICloudWatchlistOrderCleaner : IReadyStatusProvider
{
    void Clean( IList<CIdCloudWatchlistOrder> watchlistOrderList, string validOrderKey );
}
