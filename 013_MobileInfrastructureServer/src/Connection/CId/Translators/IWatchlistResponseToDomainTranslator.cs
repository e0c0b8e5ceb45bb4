/*
 * Expands a hub-cloud get-all response into a list of cloud watchlists.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface IWatchlistResponseToDomainTranslator
{
    IList<CIdCloudWatchlist> ToDomain( ProtoHubCloudGetAllRes protoObject );
}
