/*
 * Deserializes the binary payload of a watchlist order into a CIdCloudWatchlistOrder. Unlike the
 * watchlist translator, it never returns null: when data is null or deserialization fails, it
 * builds an order from the key, the version and the caller-supplied broker name. Only the failure
 * case is logged.
 */
using Core.Container;
using Core.Protobuf.Common;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Translators;
using System.Linq;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof(IWatchlistOrderBinaryToDomainTranslator))]
    public class WatchlistOrderBinaryToDomainTranslator : IWatchlistOrderBinaryToDomainTranslator
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(WatchlistOrderBinaryToDomainTranslator));

        public CIdCloudWatchlistOrder ToDomain(string key, long version, byte[] data, string immutableSimplifiedBrokerName)
        {
            if (data == null)
            {
                // A missing payload is an expected case here and is not logged.
                return new CIdCloudWatchlistOrder(key, version, immutableSimplifiedBrokerName);
            }

            try
            {
                ProtoHubCloudSymbolWatchListOrder watchlistOrder = ThreadSafeProtoSerializer.Deserialize<ProtoHubCloudSymbolWatchListOrder>(data);
                return new CIdCloudWatchlistOrder(
                    key,
                    version,
                    GetBrokerName(watchlistOrder),
                    watchlistOrder.ItemKey.ToArray());
            }
            catch
            {
                _logger.Error($"Cannot deserialize watchlist order object. Key={key}, version={version}");
                return new CIdCloudWatchlistOrder(key, version, immutableSimplifiedBrokerName);
            }
        }

        private static string GetBrokerName(ProtoHubCloudSymbolWatchListOrder watchlistOrder)
        {
            if (!watchlistOrder.ShouldSerializeBrokerName())
                return null;

            return watchlistOrder.BrokerName;
        }
    }
}
