/*
 * Parses raw JSON content into a JsonProxyCloudConfiguration object.
 */
namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json;

public interface IJsonProxyCloudConfigurationParser
{
    JsonProxyCloudConfiguration Parse( string content );
}
