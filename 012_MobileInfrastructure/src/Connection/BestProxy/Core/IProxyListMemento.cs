/*
 * Extends IRootMemento with a settable Proxies list of ServerProxyInfoMemento; the setter allows
 * replacing the whole list, not only editing it.
 */
using System.Collections.Generic;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    public interface IProxyListMemento : IRootMemento
    {
        List<ServerProxyInfoMemento> Proxies { get; set; }
    }
}
