/*
 * One proxy entry of the cloud JSON; hostname or ipaddr must hold a usable address. envs defaults
 * to empty, but an explicit JSON null makes it null, and the converter handles that case.
 */
using System;
using System.Text.Json.Serialization;
#nullable enable

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json
{
    public class JsonProxyInfo
    {
        [JsonPropertyName("friendly_name")]
        public string? FriendlyName { get; set; }

        [JsonPropertyName("hostname")]
        public string? HostName { get; set; }

        [JsonPropertyName("ipaddr")]
        public string? IPAddress { get; set; }

        [JsonPropertyName("priority")]
        public int Priority { get; set; }
        
        [JsonPropertyName("force_ip")]
        public bool ForceIp { get; set; }
        
        [JsonPropertyName("envs")]
        public JsonProxyEnvironment[] ProxyEnvironments { get; set; } = Array.Empty<JsonProxyEnvironment>();
    }
}
