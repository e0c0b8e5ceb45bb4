/*
 * Converts between the memento's stored proxy entries and IProxyInfo objects through
 * ProxyConfigurationExtensions: it reads them in GetProxyListFromMemento and replaces the whole
 * stored list in SetProxies. Changes only touch the held memento object; they reach persistence
 * when something saves it, as ProxyListSaverDaemon does.
 */
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    public abstract class ProxyListSettingsStorage<TProxyListMemento> : IProxyListSettingsStorage<TProxyListMemento>
        where TProxyListMemento : class, IProxyListMemento
    {
        private readonly TProxyListMemento _memento;

        protected ProxyListSettingsStorage(TProxyListMemento memento)
        {
            _memento = memento;
        }

        public IProxyInfo[] GetProxyListFromMemento()
        {
            var proxyList = _memento.Proxies.Select(ProxyConfigurationExtensions.CreateServerProxyInfoFromMemento).ToArray();

            return proxyList;
        }

        public void SetProxies(IEnumerable<IProxyInfo> proxyInfo)
        {
            // The list is replaced, not merged, so an empty input clears the stored proxies.
            _memento.Proxies = proxyInfo.Select(ProxyConfigurationExtensions.CreateProxyInfoMemento).ToList();
        }
    }
}
