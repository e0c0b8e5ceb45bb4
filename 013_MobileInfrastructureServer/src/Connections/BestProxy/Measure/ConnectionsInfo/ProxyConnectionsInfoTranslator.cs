/*
 * Converts the connections JSON into an IProxyConnectionsCollection keyed by proxy host. The JSON
 * is an object of proxy hosts, each holding an object of named connection entries. Every entry
 * becomes a PlantConnectionInfo, and each host's entries are wrapped together in one
 * ProxyConnectionsInfo.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using Mobile.Domain.JsonSerialization;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Measure.ConnectionsInfo
{
    [Export(typeof(IProxyConnectionsInfoTranslator))]
    public sealed class ProxyConnectionsInfoTranslator : IProxyConnectionsInfoTranslator
    {
        private readonly IJsonSerializationService _jsonSerializationService;

        public ProxyConnectionsInfoTranslator(IJsonSerializationService jsonSerializationService)
        {
            _jsonSerializationService = jsonSerializationService;
        }
        public IProxyConnectionsCollection Translate(string json)
        {
            var jsonObject = _jsonSerializationService.Deserialize<Dictionary<string, Dictionary<string, JsonProxyConnectionInfo>>>(json)
                .NotNull();
            var translated = new Dictionary<string, IProxyConnectionsInfo>();
            foreach ((string proxyHost, Dictionary<string, JsonProxyConnectionInfo> connections) in jsonObject)
            {
                // Inner keys are dropped and only the values are kept. For example, {"p1": {"a":
                // {...}, "b": {...}}} gives translated["p1"] with two connection infos.
                var correctConnections =
                    connections.Select(keyValue => Translate(keyValue.Value)).ToArray();
                translated[proxyHost] = new ProxyConnectionsInfo(correctConnections);
            }
            return new ProxyConnectionsCollection(translated);
        }

        private static IPlantConnectionInfo Translate(JsonProxyConnectionInfo info)
        {
            return new PlantConnectionInfo(info.Environment, info.IsOnline, info.Plant, info.MarketDataLatency?.Milliseconds());
        }
    }
}
