/*
 * Declares storage generic over a memento type, constrained to a reference type implementing
 * IProxyListMemento. It reads the proxy list out as an IProxyInfo array and writes it back from
 * any IProxyInfo sequence.
 */
using System.Collections.Generic;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.BestProxy.Core;

namespace Mobile.Infrastructure.Connection.BestProxy
{
    public interface IProxyListSettingsStorage<TProxyListMemento> where TProxyListMemento : class, IProxyListMemento
    {
        IProxyInfo[] GetProxyListFromMemento();
        void SetProxies(IEnumerable<IProxyInfo> proxyInfo);
    }
}
