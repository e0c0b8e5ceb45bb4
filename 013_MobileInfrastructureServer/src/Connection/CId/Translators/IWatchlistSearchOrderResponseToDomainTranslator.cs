/*
 * Expands a hub-cloud search response into a list of cloud watchlist orders for the given broker
 * name.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface IWatchlistSearchOrderResponseToDomainTranslator
{
    IList<CIdCloudWatchlistOrder> ToDomain( ProtoHubCloudSearchRes protoObject, string immutableSimplifiedBrokerName );
}
