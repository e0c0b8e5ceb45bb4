/*
 * Records, per proxy key, whether a proxy has connected and whether it has errored, using two
 * independent sets that Clear empties together. The sets keep their entries until Clear, so
 * HasAnyConnectedProxy reports any connection made since the last reset.
 */
using Core.Container;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Quality
{
    [Export(typeof(IProxyQualityService))]
    public sealed class ProxyQualityService : IProxyQualityService
    {
        private readonly HashSet<string> _connectedSet = new HashSet<string>();
        private readonly HashSet<string> _errorsSet = new HashSet<string>();

        public void Clear()
        {
            _errorsSet.Clear();
            _connectedSet.Clear();
        }

        /// <inheritdoc />
        public void AddError(IProxyInfo proxyInfo)
        {
            _errorsSet.Add(GetKey(proxyInfo));
            // Besides adding the set entry, each call raises the proxy's own ErrorsCount, and
            // Clear does not reset that count.
            proxyInfo.ErrorsCount++;
        }

        /// <inheritdoc />
        public void MarkConnected(IProxyInfo proxyInfo)
        {
            _connectedSet.Add(GetKey(proxyInfo));
        }

        public bool HasAnyConnectedProxy()
        {
            return _connectedSet.Any();
        }

        /// <inheritdoc />
        public bool WasConnected(IProxyInfo proxyInfo)
        {
            return _connectedSet.Contains(GetKey(proxyInfo));
        }
        
        /// <inheritdoc />
        public bool HasErrors(IProxyInfo proxyInfo)
        {
            return _errorsSet.Contains(GetKey(proxyInfo));
        }

        private static string GetKey(IProxyInfo proxyInfo)
        {
            // The key is FriendlyName, else HostName, else IPAddress. A proxy with no friendly
            // name and host "h" uses key "h", and two proxies with the same friendly name share
            // state.
            return proxyInfo.FriendlyName ?? proxyInfo.HostName ?? proxyInfo.IPAddress ?? "";
        }
    }
}
