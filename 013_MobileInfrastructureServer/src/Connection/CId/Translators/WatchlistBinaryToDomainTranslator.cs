/*
 * Deserializes the binary payload of a cloud object into a CIdCloudWatchlist with its items. Null
 * data and payloads that fail to deserialize are logged and return null, which the response
 * translators filter out. An unset broker name becomes null.
 */
using Core.Container;
using Core.Protobuf.Common;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Translators;
using System.Linq;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof (IWatchlistBinaryToDomainTranslator))]
    public class WatchlistBinaryToDomainTranslator : IWatchlistBinaryToDomainTranslator
    {
        private static readonly ILogger _logger =
            LoggerFactory.GetClassLogger(nameof (WatchlistBinaryToDomainTranslator));

        public CIdCloudWatchlist ToDomain(string key, long version, byte[] data)
        {
            // A missing payload is treated as a bad object, not an empty watchlist.
            if (data == null)
            {
                _logger.Error($"WatchList with null data has been received, key={key}, version={version}");
                return null;
            }

            // Any exception during deserialization or item mapping is caught, so one corrupted
            // object yields null instead of aborting the caller's loop.
            try
            {
                ProtoHubCloudSymbolWatchList symbolWatchList =
                    ThreadSafeProtoSerializer.Deserialize<ProtoHubCloudSymbolWatchList>(data);
                return new CIdCloudWatchlist(
                    key,
                    version,
                    symbolWatchList.SymbolWatchListId,
                    symbolWatchList.Name,
                    GetBrokerName(symbolWatchList),
                    symbolWatchList.SymbolWatchListItem.Select(CreateCloudWatchlistItem).ToArray());
            }
            catch
            {
                _logger.Error($"WatchList with invalid/corrupted data has been received, key={key}, version={version}");
                return null;
            }
        }

        private static CIdCloudWatchlistItem CreateCloudWatchlistItem(ProtoHubCloudSymbolWatchListItem item)
        {
            return new CIdCloudWatchlistItem(item.SymbolWatchListItemId, item.SymbolName);
        }

        private static string GetBrokerName(ProtoHubCloudSymbolWatchList symbolWatchList)
        {
            // The ShouldSerialize check separates "not sent" (null) from an empty or default
            // string.
            if (!symbolWatchList.ShouldSerializeBrokerName())
                return null;

            return symbolWatchList.BrokerName;
        }
    }
}
