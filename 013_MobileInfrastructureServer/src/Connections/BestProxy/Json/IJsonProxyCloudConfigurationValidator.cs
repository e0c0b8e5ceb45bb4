/*
 * Validates a parsed JSON proxy cloud configuration, returning no result value.
 */
namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json;

public interface IJsonProxyCloudConfigurationValidator
{
    void Validate( JsonProxyCloudConfiguration proxyCloudConfiguration );
}
