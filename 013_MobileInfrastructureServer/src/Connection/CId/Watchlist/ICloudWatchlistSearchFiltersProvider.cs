/*
 * Produces cloud search filter items for a broker, given its immutable simplified name.
 */
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

public interface ICloudWatchlistSearchFiltersProvider
{
    IEnumerable<CIdCloudSearchItem> SearchByBrokerName( string immutableSimplifiedBrokerName );
}
