/*
 * Converts a domain watchlist order into ProtoHubCloudSymbolWatchListOrder, copying the broker
 * name and appending the item keys in their existing order.
 */
using System.Collections.Generic;
using System.Text.Json;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof(ICIdCloudDomainToProtoTranslator<CIdCloudWatchlistOrder>))]
    public class CloudWatchlistOrderToProtoTranslator
        : ICIdCloudDomainToProtoTranslator<CIdCloudWatchlistOrder>
    {
        public object ToProto(CIdCloudWatchlistOrder domainObject)
        {
            var watchlistOrderData = new ProtoHubCloudSymbolWatchListOrder { BrokerName = domainObject.BrokerName };
            // ItemKey is a repeated proto field, so keys are appended rather than assigned; the
            // order of the sequence is the watchlist order.
            watchlistOrderData.ItemKey.AddRange(domainObject.ItemKeys);
            return watchlistOrderData;
        }
    }
}
