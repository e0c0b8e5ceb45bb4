/*
 * Runs the shared proxy list download logic for CId. Apart from its interface, it differs from
 * ProxyListDownloadManager only in taking ICIdBpaUrlProvider, so the base receives the URL
 * provider whose URL comes from the CId build setting. The other collaborators pass straight to
 * the base: the force-IP checker, the downloader factory, the network-connected signal, the job
 * execution strategy, the stopwatch factory and the timeout settings.
 */
using Core.Container;
using Mobile.Infrastructure.Connection.BestProxy;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Network;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.BestProxy.Measure;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export(typeof(ICIdProxyListDownloadManager))]
	public class CIdProxyListDownloadManager : ProxyListDownloadManager, ICIdProxyListDownloadManager
	{
		public CIdProxyListDownloadManager(
			IForceIpProxyChecker forceIpProxyChecker,
			IProxyListDownloaderFactory proxyListDownloaderFactory,
			ICIdBpaUrlProvider bpaUrlProvider,
			INetworkStateBecomesConnectedProvider networkStateBecomesConnectedProvider,
			IJobExecutionStrategy jobExecutionStrategy,
			IStopwatchFactory stopwatchFactory,
			IProxyListDownloadManagerSettingsProvider proxyListDownloadManagerSettingsProvider
		) : base(
			forceIpProxyChecker,
			proxyListDownloaderFactory,
			bpaUrlProvider,
			networkStateBecomesConnectedProvider,
			jobExecutionStrategy,
			stopwatchFactory,
			proxyListDownloadManagerSettingsProvider
			)
		{
		}
	}
}
