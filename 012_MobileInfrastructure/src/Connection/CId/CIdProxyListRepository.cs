/*
 * Keeps the CId proxy list through the generic ProxyListRepository, which is built from the CId
 * proxy configuration, settings storage, download manager and event source. It turns that list
 * into a best-proxy sequence when asked.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;
using Mobile.Infrastructure.Server.Connections.CId;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export(typeof(ICIdProxyListRepository))]
	public sealed class CIdProxyListRepository : ProxyListRepository<CIdProxyListMemento, ICIdBestProxyEventSource>,
		ICIdProxyListRepository
	{
		private readonly IBestCidProxySequenceFactory _bestCidProxySequenceFactory;

		public CIdProxyListRepository(
			IBestCidProxySequenceFactory bestCidProxySequenceFactory,
			ICIdProxyListSettingsStorage proxyListSettingsStorage,
			IProxyListsBuildConfiguration proxyListsBuildConfiguration,
			ICIdProxyListDownloadManager proxyListDownloadManager,
			ICIdBestProxyEventSource newBpaEventSource,
			ISingularAsyncOperationFactory singularAsyncOperationFactory
		) : base(
			proxyListsBuildConfiguration.CidProxyConfiguration,
			proxyListSettingsStorage,
			proxyListDownloadManager,
			newBpaEventSource,
			singularAsyncOperationFactory
		)
		{
			_bestCidProxySequenceFactory = bestCidProxySequenceFactory;
		}

		/// <summary>
		/// Waits until the cache is updated or a list has been downloaded. If the cached
		/// configuration still holds no proxy infos, it requests the list once more and then hands
		/// the current list to the CId sequence factory, and cancellation is honoured through the
		/// token passed to both waits.
		/// </summary>
		public async
			Task<IEnumerable<IProxyInfo>> CreateBestProxySequenceAsync(IPublicCancellationToken
				publicCancellationToken)
		{
			await WaitUntilCacheUpdateOrListDownloaded(publicCancellationToken);

			// Only one extra request is made here. The factory is called afterwards whether or not
			// that request produced any proxies.
			if (CachedProxyConfiguration.ProxyInfos.IsEmpty())
			{
				Logger.Info("Do one more attempt to download proxy list and measure built-in.");
				await RequestProxyListAsync(publicCancellationToken);
			}

			return _bestCidProxySequenceFactory.Create(GetCurrentProxyList());
		}
	}
}
