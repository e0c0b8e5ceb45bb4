/*
 * Declares a factory that turns a collection of proxy infos into an enumerable proxy sequence,
 * with no environment argument.
 */
using System.Collections.Generic;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;

public interface IBestCidProxySequenceFactory
{
    IEnumerable<IProxyInfo> Create(IReadOnlyCollection<IProxyInfo> proxyInfos);
}
