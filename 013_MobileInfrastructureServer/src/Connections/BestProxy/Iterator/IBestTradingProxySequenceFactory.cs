/*
 * Turns the current proxies into a best-first sequence for trading, given an environment name.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;

public interface IBestTradingProxySequenceFactory
{
    IEnumerable<IProxyInfo> Create( IReadOnlyCollection<IProxyInfo> getCurrentProxies, string environment );
}
