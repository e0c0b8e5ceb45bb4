/*
 * Reorders a proxy collection into a sequence by some sort strategy.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.Server;

public interface IProxyListSortStrategy
{
    IEnumerable<IProxyInfo> Sort( IReadOnlyCollection<IProxyInfo> proxyInfos );
}
