/*
 * Compares local dynamic watchlist models against cloud watchlists for equality.
 */
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

public interface ICloudWatchlistsEqualer
{
    bool AreEqualTo( IEnumerable<IDynamicWatchlistModel> source, IEnumerable<CIdCloudWatchlist> target );
}
