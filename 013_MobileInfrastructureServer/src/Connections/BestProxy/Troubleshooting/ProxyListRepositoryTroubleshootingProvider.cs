/*
 * Supplies a troubleshooting snapshot of the server proxy list. The provider takes the server
 * proxy list repository from its provider once, at construction. GetState copies every proxy
 * returned for troubleshooting into a ProxyInfoState holding its friendly name, host name and IP
 * address. The copies are returned inside a ProxyListState named ServerProxyInfos.
 */
using Mobile.Domain.Application;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Core.Container;
using Mobile.Infrastructure.Server.Connections.Server;
using System.Collections.Generic;
using System.Linq;
namespace Mobile.Infrastructure.Server.Connections.BestProxy.Troubleshooting
{
    public class ProxyInfoState
    {
        /// <summary>
        /// Holds its own references to the three immutable strings, so the entry keeps the values
        /// it had when created.
        /// </summary>
        public ProxyInfoState(string friendlyName, string hostName, string serverIpAddress)
        {
            FriendlyName = friendlyName;
            HostName = hostName;
            ServerIpAddress = serverIpAddress;
        }
        public string? FriendlyName { get; }

        public string? HostName { get; }

        public string? ServerIpAddress { get; }
    }

    [Export(typeof(ITroubleshootingServiceStateProvider))]
    public class ProxyListRepositoryTroubleshootingProvider : ITroubleshootingServiceStateProvider
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IProxyListRepository _proxyListRepository;
        
        public ProxyListRepositoryTroubleshootingProvider(IProxyListRepositoryProvider<IServerProxyListRepository> proxyListRepositoryProvider, IBrokerConfigurationRepository brokerConfigurationRepository)
        {
            // The repository is read once here, so a later change to the provider's Repository is
            // not seen by this instance.
            _proxyListRepository = proxyListRepositoryProvider.Repository;
            _brokerConfigurationRepository = brokerConfigurationRepository;
        }

        public IServiceState GetState()
        {
            var allProxies = _proxyListRepository.GetAllProxiesForTroubleshooting();
            // ToArray builds the list at call time, so the returned state is not affected by later
            // changes to the repository's list.
            return new ProxyListState
            {
                Proxies = allProxies.Select(CreateProxyState).ToArray()
            };
        }

        private static ProxyInfoState CreateProxyState(IProxyInfo proxyInfo)
        {
            return new ProxyInfoState(proxyInfo.FriendlyName, proxyInfo.HostName, proxyInfo.IPAddress);
        }
    }

    public class ProxyListState : IServiceState
    {
        public string Name { get; } = "ServerProxyInfos";
        public IEnumerable<ProxyInfoState>? Proxies { get; set; }

    }
}
