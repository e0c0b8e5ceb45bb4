/*
 * Parses configuration text directly into the domain IProxyConfiguration.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json;

public interface IProxyCloudConfigurationParser
{
    IProxyConfiguration Parse( string content );
}
