/*
 * Turns the current proxies into a sequence to try, best first.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;

public interface IBestProxySequenceFactory
{
    IEnumerable<IProxyInfo> Create( IReadOnlyCollection<IProxyInfo> getCurrentProxies );
}
