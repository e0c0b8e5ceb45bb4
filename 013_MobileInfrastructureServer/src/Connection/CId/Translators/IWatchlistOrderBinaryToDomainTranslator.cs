/*
 * Builds a cloud watchlist order from key, version and raw bytes for one broker name.
 */
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface IWatchlistOrderBinaryToDomainTranslator
{
    CIdCloudWatchlistOrder ToDomain( string key, long version, byte[] data, string immutableSimplifiedBrokerName );
}
