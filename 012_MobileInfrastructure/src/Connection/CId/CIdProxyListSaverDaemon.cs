/*
 * Binds the generic proxy list saver daemon to the CId repository and memento type. It passes the
 * repository provider, a singular async operation factory, the CId settings storage and the
 * persistence service to the base, which holds all saving behaviour.
 */
using Core.Container;
using Mobile.Domain.Async;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.CId;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export]
	public class CIdProxyListSaverDaemon : ProxyListSaverDaemon<ICIdProxyListRepository, CIdProxyListMemento>
	{
		public CIdProxyListSaverDaemon(
			IProxyListRepositoryProvider<ICIdProxyListRepository> proxyListRepositoryProvider,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICIdProxyListSettingsStorage settingsStorage,
			IPersistenceService persistenceService
			) : base(
			proxyListRepositoryProvider,
			singularAsyncOperationFactory,
			settingsStorage,
			persistenceService)
		{
		}
	}
}
