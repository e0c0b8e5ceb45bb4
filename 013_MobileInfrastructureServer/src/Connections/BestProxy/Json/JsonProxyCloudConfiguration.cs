/*
 * Shape of the downloaded proxy cloud JSON. The list and client IP default to empty when the
 * property is missing, but an explicit null in the JSON still makes them null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json
{
    public class JsonProxyCloudConfiguration
    {
        [JsonPropertyName("date")]
        public long Date { get; set; }

        [JsonPropertyName("proxies")]
        public IEnumerable<JsonProxyInfo> ProxyList { get; set; } = Array.Empty<JsonProxyInfo>();

        [JsonPropertyName("clientip")]
        public string ClientIp { get; set; } = string.Empty;
    }
}
