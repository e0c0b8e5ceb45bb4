/*
 * Base class for daemons that write the repository's proxy list to the log each time
 * NewProxyListDownloaded fires, but only in builds where ShowTestTools is true. Subclasses append
 * their text to a shared StringBuilder in LogProxies, and the base writes the result as a single
 * Info entry. The subscription is made in the constructor and removed in Dispose.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.BestProxy;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    public abstract class ProxyListLoggerDaemon<TProxyListRepository> : IDisposable
        where TProxyListRepository : IProxyListRepository
    {
        
        private readonly IBuildConfiguration _buildConfiguration;
        protected readonly ILogger Logger;
        protected readonly TProxyListRepository ProxyListRepository;

        protected ProxyListLoggerDaemon(IProxyListRepositoryProvider<TProxyListRepository> proxyListRepositoryProvider, IBuildConfiguration buildConfiguration)
        {
            // The logger is named after the runtime subclass, so each derived daemon logs under
            // its own name.
            Logger = LoggerFactory.GetClassLogger(GetType().Name);
            _buildConfiguration = buildConfiguration;
            // Reading Repository from the provider may be the first access, and that access
            // creates the repository.
            ProxyListRepository = proxyListRepositoryProvider.Repository;
            ProxyListRepository.NewProxyListDownloaded += ProxyListRepositoryOnNewProxyListDownloaded;
        }

        private async void ProxyListRepositoryOnNewProxyListDownloaded()
        {
            // The test-tools check comes first, so in other builds nothing is built or logged.
            if (!_buildConfiguration.ShowTestTools) return;
            var stringBuilder = new StringBuilder();
            await LogProxies(stringBuilder);
            Logger.Info(stringBuilder.ToString());
        }
        
        protected abstract Task LogProxies(StringBuilder stringBuilder);

        /// <summary>
        /// Prefers the IP address when HasChars accepts it, then the host name, then an empty
        /// string; for example, an empty IP and a null host name give "".
        /// </summary>
        protected virtual string FormatForLog(IProxyInfo proxyInfo)
        {
            return proxyInfo.IPAddress.HasChars() ? proxyInfo.IPAddress : proxyInfo.HostName ?? "";
        }

        public virtual void Dispose()
        {
            ProxyListRepository.NewProxyListDownloaded -= ProxyListRepositoryOnNewProxyListDownloaded;
        }
    }
}
