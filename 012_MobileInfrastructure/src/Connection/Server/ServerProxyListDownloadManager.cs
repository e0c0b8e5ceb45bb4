/*
 * Specializes the generic proxy-list download manager for the server proxy list and exposes it as
 * IServerProxyListDownloadManager, which ServerProxyListRepository takes as its download manager.
 * No logic is added; the constructor only forwards dependencies.
 */
using Core.Container;
using Core.Tools.Time;
using Mobile.Domain.Application.Configuration;
using Mobile.Infrastructure.Connection.BestProxy;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Network;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.BestProxy.Measure;
using static Mobile.Infrastructure.Connection.BestProxy.Core.ProxyListDownloadManager;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton, typeof (IServerProxyListDownloadManager))]
  public sealed class ServerProxyListDownloadManager: ProxyListDownloadManager, IServerProxyListDownloadManager {
    /// <summary>
    /// The URL provider handed to the base is IServerBpaUrlProvider, whose ProxyListUrl is the
    /// build configuration's ServerPlistUrl, so this manager works on the server list.
    /// </summary>
    public ServerProxyListDownloadManager (
      IForceIpProxyChecker forceIpProxyChecker,
      IProxyListDownloaderFactory proxyListDownloaderFactory,
      IServerBpaUrlProvider bpaUrlProvider,
      INetworkStateBecomesConnectedProvider networkStateBecomesConnectedProvider,
      IJobExecutionStrategy jobExecutionStrategy,
      IStopwatchFactory stopwatchFactory,
      IProxyListDownloadManagerSettingsProvider proxyListDownloadManagerSettingsProvider): base (forceIpProxyChecker,
      proxyListDownloaderFactory, bpaUrlProvider,
      networkStateBecomesConnectedProvider, jobExecutionStrategy, stopwatchFactory,
      proxyListDownloadManagerSettingsProvider) { }
  }
}
