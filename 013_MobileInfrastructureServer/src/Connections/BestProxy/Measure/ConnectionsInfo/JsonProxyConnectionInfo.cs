/*
 * One plant connection entry from the connections JSON. A missing marketDataLatency stays null;
 * the translator passes a present value to Milliseconds().
 */
using System.Text.Json.Serialization;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Measure.ConnectionsInfo
{
    public class JsonProxyConnectionInfo
    {
        [JsonPropertyName("environment")]
        public string Environment { get; set; } = string.Empty;

        [JsonPropertyName("online")]
        public bool IsOnline { get; set; } = false;

        [JsonPropertyName("plant")]
        public string Plant { get; set; } = string.Empty;

        [JsonPropertyName("marketDataLatency")]
        public int? MarketDataLatency { get; set; }
    }
}
