/*
 * One environment entry of a proxy; the validator accepts only the env_type values live and demo.
 */
using System.Text.Json.Serialization;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json
{
    public class JsonProxyEnvironment
    {
        [JsonPropertyName("env_type")]
        public string EnvironmentType { get; set; } = string.Empty;

        [JsonPropertyName("env_name")]
        public string EnvironmentName { get; set; } = string.Empty;
    }
}
