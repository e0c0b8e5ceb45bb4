/*
 * Pairs the current proxy collection with a sort strategy made for the given environment and
 * returns them as a BestProxySequence. A new strategy is requested from the strategy factory on
 * every call.
 */
using System.Collections.Generic;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;

/// <summary>
/// A sequence of trading-server proxies, ordered by the strategy for the given environment.
/// </summary>
[Export(typeof(IBestTradingProxySequenceFactory))]
public sealed class BestTradingProxySequenceFactory : IBestTradingProxySequenceFactory
{
    private readonly IProxyListSortStrategyFactory _proxyListSortStrategyFactory;

    public BestTradingProxySequenceFactory(IProxyListSortStrategyFactory proxyListSortStrategyFactory)
    {
        _proxyListSortStrategyFactory = proxyListSortStrategyFactory;
    }

    public IEnumerable<IProxyInfo> Create(IReadOnlyCollection<IProxyInfo> getCurrentProxies, string environment)
    {
        return new BestProxySequence(getCurrentProxies, _proxyListSortStrategyFactory.CreateServerConnectionProxySortStrategy(environment));
    }
}
