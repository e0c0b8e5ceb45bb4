using System.Collections;
using System.Collections.Generic;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;

/// <summary>
/// The proxies in the order the strategy gives. The order is worked out each time the sequence
/// is enumerated, so errors recorded since the last pass move a failing proxy back.
/// </summary>
public sealed class BestProxySequence : IEnumerable<IProxyInfo>
{
    private readonly IReadOnlyCollection<IProxyInfo> _proxyInfos;
    private readonly IProxyListSortStrategy _strategy;

    public BestProxySequence(IReadOnlyCollection<IProxyInfo> proxyInfos, IProxyListSortStrategy strategy)
    {
        _proxyInfos = proxyInfos;
        _strategy = strategy;
    }

    public IEnumerator<IProxyInfo> GetEnumerator()
    {
        return _strategy.Sort(_proxyInfos).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
