/*
 * Server-typed settings storage that hands the container-supplied ServerProxyListMemento to the
 * generic base storage.
 */
using Core.Container;
using Mobile.Infrastructure.Connection.BestProxy.Core;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton, typeof (IServerProxyListSettingsStorage))]
  public class ServerProxyListSettingsStorage:
    ProxyListSettingsStorage<ServerProxyListMemento>, IServerProxyListSettingsStorage {
    public ServerProxyListSettingsStorage (ServerProxyListMemento memento) : base (memento) { }
  }
}
