/*
 * Binds the generic proxy-list saver daemon to the server list. It forwards the server repository
 * provider, the server settings storage and the persistence service, and fixes
 * ServerProxyListMemento as the type that is saved.
 */
using Core.Container;
using Mobile.Domain.Async;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton)]
  public class ServerProxyListSaverDaemon: ProxyListSaverDaemon<IServerProxyListRepository, ServerProxyListMemento> {
    public ServerProxyListSaverDaemon (
      IProxyListRepositoryProvider<IServerProxyListRepository> proxyListRepositoryProvider,
      ISingularAsyncOperationFactory singularAsyncOperationFactory,
      IServerProxyListSettingsStorage settingsStorage,
      IPersistenceService persistenceService) : base (proxyListRepositoryProvider, singularAsyncOperationFactory,
      settingsStorage, persistenceService) { }
  }
}
