/*
 * Builds a cloud watchlist from its key, version and raw byte payload.
 */
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface IWatchlistBinaryToDomainTranslator
{
    CIdCloudWatchlist ToDomain( string key, long version, byte[] data );
}
