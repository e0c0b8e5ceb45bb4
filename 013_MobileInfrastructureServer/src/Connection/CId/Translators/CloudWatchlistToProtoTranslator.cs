/*
 * Copies a domain watchlist into the proto form sent to the cloud. The copy holds its id and name,
 * its broker name when present, and one proto item per symbol carrying that symbol's id and name.
 */
using System.Linq;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof(ICIdCloudDomainToProtoTranslator<CIdCloudWatchlist>))]
    public class CloudWatchlistToProtoTranslator : ICIdCloudDomainToProtoTranslator<CIdCloudWatchlist>
    {
        /// <summary>
        /// The reverse of WatchlistBinaryToDomainTranslator: a null broker name stays unset.
        /// </summary>
        public object ToProto(CIdCloudWatchlist domainObject)
        {
            var watchlistData = new ProtoHubCloudSymbolWatchList { SymbolWatchListId = domainObject.Id, Name = domainObject.Name };
            if (domainObject.BrokerName != null)
            {
                watchlistData.BrokerName = domainObject.BrokerName;
            }

            // Items keep the order of Symbols; an empty symbol list gives a watchlist with no
            // items.
            watchlistData.SymbolWatchListItem.AddRange(domainObject.Symbols.Select(s =>
                new ProtoHubCloudSymbolWatchListItem { SymbolWatchListItemId = s.Id, SymbolName = s.SymbolName }));
            return watchlistData;
        }
    }
}
