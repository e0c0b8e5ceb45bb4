using Core.Container;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.Server;

/// <summary>
/// Keeps the proxies that serve the trading account's environment (by the environment's name, any case).
/// </summary>
[Export(InstanceKind.Singleton, typeof(ITradingProxyListFilterService))]
public sealed class TradingProxyListFilterService : ITradingProxyListFilterService
{
    public IEnumerable<IProxyInfo> FilterByEnvironment(IEnumerable<IProxyInfo> proxyInfos, string environment)
    {
        return proxyInfos.Where(proxy => proxy.ProxyEnvironments.Any(proxyEnvironment =>
            string.Equals(proxyEnvironment.EnvironmentName, environment, StringComparison.OrdinalIgnoreCase)));
    }
}
