/*
 * Converts a cloud search response into watchlist orders, one per result item, through the order
 * binary translator. A response with more than one item is unexpected. It is logged as a warning
 * with each item's key, version, broker name and keys, but every item is still translated and
 * returned.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Translators;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof(IWatchlistSearchOrderResponseToDomainTranslator))]
    public class WatchlistSearchOrderResponseToDomainTranslator : IWatchlistSearchOrderResponseToDomainTranslator
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(WatchlistSearchOrderResponseToDomainTranslator));

        private readonly IWatchlistOrderBinaryToDomainTranslator _binaryToDomainTranslator;

        public WatchlistSearchOrderResponseToDomainTranslator(IWatchlistOrderBinaryToDomainTranslator binaryToDomainTranslator)
        {
            _binaryToDomainTranslator = binaryToDomainTranslator;
        }

        public IList<CIdCloudWatchlistOrder> ToDomain(ProtoHubCloudSearchRes response, string immutableSimplifiedBrokerName)
        {
            // Zero or one result is normal; zero yields an empty list.
            if (response.ResultItem.Count > 1)
            {
                ReportInvalidCloudData(response, immutableSimplifiedBrokerName);
            }

            return
                response.ResultItem.Select(o => _binaryToDomainTranslator.ToDomain(o.Key, o.Version, o.Data, immutableSimplifiedBrokerName))
                    .ToList();
        }

        /// <summary>
        /// Each item is deserialized a second time here, only to print its contents in the warning.
        /// </summary>
        private void ReportInvalidCloudData(ProtoHubCloudSearchRes response, string immutableSimplifiedBrokerName)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Received WatchListOrder contains more than one ProtoHubCloudObject, which is unexpected. Keys received: " + string.Join(";", response.ResultItem.Select(o => o.Key)));
            stringBuilder.AppendLine("Received objects contains following:");
            for (int i = 0; i < response.ResultItem.Count; i++)
            {
                var protoHubCloudObject = response.ResultItem[i];
                var objectOrder = _binaryToDomainTranslator.ToDomain(protoHubCloudObject.Key, protoHubCloudObject.Version, protoHubCloudObject.Data, immutableSimplifiedBrokerName);
                stringBuilder.AppendLine($"{i}: Key={protoHubCloudObject.Key}, Version={protoHubCloudObject.Version}");
                // ItemKeys is guarded against null, because a fallback order built without a
                // payload may carry no keys.
                stringBuilder.AppendLine($"{i}: BrokerName={objectOrder.BrokerName}, Items={string.Join(";", objectOrder.ItemKeys ?? new string[0])}");
            }
            _logger.Warn(stringBuilder.ToString());
        }
    }
}
