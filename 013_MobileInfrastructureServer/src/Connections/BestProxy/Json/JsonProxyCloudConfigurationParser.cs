/*
 * Turns raw proxy cloud text into a JsonProxyCloudConfiguration through the shared JSON
 * serialization service and passes the result through NotNull. ProxyCloudConfigurationParser calls
 * it and validates the result afterwards.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.JsonSerialization;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json
{
    [Export(typeof(IJsonProxyCloudConfigurationParser))]
    public class JsonProxyCloudConfigurationParser : IJsonProxyCloudConfigurationParser
    {
        private readonly IJsonSerializationService _jsonSerializationService;
        

        public JsonProxyCloudConfigurationParser(IJsonSerializationService jsonSerializationService)
        {
            _jsonSerializationService = jsonSerializationService;
        }
        public JsonProxyCloudConfiguration Parse(string content) =>
            _jsonSerializationService.Deserialize<JsonProxyCloudConfiguration>(content).NotNull();
    }
}
