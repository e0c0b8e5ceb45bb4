/*
 * Filters a proxy sequence down to those matching an environment name.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.Server;

public interface ITradingProxyListFilterService
{
    IEnumerable<IProxyInfo> FilterByEnvironment( IEnumerable<IProxyInfo> proxyInfos, string environment );
}
