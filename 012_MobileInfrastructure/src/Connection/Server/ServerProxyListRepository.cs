/*
 * Server-specific proxy list repository that turns the cached proxy list into an ordered
 * best-proxy sequence for one environment. The base class keeps the list, downloads it through the
 * server download manager and persists it through the server settings storage. This class adds
 * environment filtering through ITradingProxyListFilterService and ordering through
 * IBestTradingProxySequenceFactory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton, typeof (IServerProxyListRepository))]
  public sealed class ServerProxyListRepository:
    ProxyListRepository<ServerProxyListMemento, IServerBestProxyEventSource>, IServerProxyListRepository {
    readonly IBestTradingProxySequenceFactory _bestTradingProxySequenceFactory;
    readonly ITradingProxyListFilterService _tradingProxyListFilterService;

    /// <summary>
    /// The base receives only the server part of the build's proxy configuration, not the whole
    /// build configuration.
    /// </summary>
    public ServerProxyListRepository (
      IServerProxyListSettingsStorage proxyListSettingsStorage,
      IProxyListsBuildConfiguration proxyListsBuildConfiguration,
      IServerProxyListDownloadManager proxyListDownloadManager,
      IBestTradingProxySequenceFactory bestTradingProxySequenceFactory,
      ITradingProxyListFilterService tradingProxyListFilterService,
      IServerBestProxyEventSource eventSource,
      ISingularAsyncOperationFactory singularAsyncOperationFactory):
      base (proxyListsBuildConfiguration.ServerProxyConfiguration, proxyListSettingsStorage,
      proxyListDownloadManager, eventSource, singularAsyncOperationFactory) {
      _bestTradingProxySequenceFactory = bestTradingProxySequenceFactory;
      _tradingProxyListFilterService = tradingProxyListFilterService;
    }

    public async Task<IEnumerable<IProxyInfo>> CreateBestProxySequenceAsync (string environment,
      IPublicCancellationToken publicCancellationToken) {
      // Waiting first keeps the list from being read before the cache is updated or a download
      // finishes.
      await WaitUntilCacheUpdateOrListDownloaded (publicCancellationToken);

      IReadOnlyCollection<IProxyInfo> currentProxyList = GetCurrentProxyList ();

      var filteredProxyList = _tradingProxyListFilterService
        .FilterByEnvironment (currentProxyList, environment).ToList ();

      // An empty result is only logged; the factory is still called with the empty list, so
      // callers get its result, not null.
      if (filteredProxyList.Count == 0)
        Logger.Info ($"There are no proxies with required environment {environment}");

      return _bestTradingProxySequenceFactory.Create (filteredProxyList, environment);
    }

    /// <summary>
    /// Unlike the async version, this reads the cached configuration at once without waiting. It
    /// returns null when the cache holds no proxies at all; if proxies exist but none match the
    /// environment, the factory still gets an empty list.
    /// </summary>
    public IEnumerable<IProxyInfo>? CreateBestProxySequence (string environment) {
      var allProxiesArray = CachedProxyConfiguration.ProxyInfos.ToArray ();

      Logger.Info ($"CreateBestProxySequence: proxies count = {allProxiesArray.Length}");

      if (CachedProxyConfiguration.ProxyInfos.IsEmpty ()) { return null; }

      var proxiesWithMatchingEnvironment = _tradingProxyListFilterService
        .FilterByEnvironment (allProxiesArray, environment).ToList ();

      return _bestTradingProxySequenceFactory.Create (proxiesWithMatchingEnvironment, environment);
    }

    public async Task<IReadOnlyCollection<IProxyInfo>> GetCurrentProxiesForBrokerAsync (
      IPublicCancellationToken publicCancellationToken) {
      // Same wait as above, but the list comes back unfiltered and covers every environment.
      await WaitUntilCacheUpdateOrListDownloaded (publicCancellationToken);

      return GetCurrentProxyList ();
    }
  }
}
