/*
 * Expands a hub-cloud search response into a list of cloud watchlists, with no broker name.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface IWatchlistSearchResponseToDomainTranslator
{
    IList<CIdCloudWatchlist> ToDomain( ProtoHubCloudSearchRes protoObject );
}
