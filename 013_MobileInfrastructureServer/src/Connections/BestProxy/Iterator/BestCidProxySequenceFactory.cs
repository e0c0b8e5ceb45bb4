/*
 * Builds proxy sequences that use the CID connection sort strategy. The strategy is fetched once
 * in the constructor, and each Create call wraps the given proxy collection and that one shared
 * strategy in a new BestProxySequence.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;

[Export(typeof(IBestCidProxySequenceFactory))]
public sealed class BestCidProxySequenceFactory : IBestCidProxySequenceFactory
{
    private readonly IProxyListSortStrategy _strategy;

    public BestCidProxySequenceFactory(IProxyListSortStrategyFactory proxyListSortStrategyFactory)
    {
        this._strategy = proxyListSortStrategyFactory.CreateCidConnectionProxySortStrategy();
    }
    public IEnumerable<IProxyInfo> Create(IReadOnlyCollection<IProxyInfo> proxyInfos)
    {
        return new BestProxySequence(proxyInfos, _strategy);
    }
}
