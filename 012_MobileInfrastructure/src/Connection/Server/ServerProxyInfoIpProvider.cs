/*
 * Binds the generic proxy-info IP provider to the server proxy list and registers it as the
 * server-typed IProxyInfoIpProvider. The base class does all the work, using the repository
 * provider and task-completion-source service forwarded here.
 */
using Core.Container;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.BestProxy;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.Server;
using Core.Tools.TimeoutHelpers;
using Mobile.Infrastructure.Connection.BestProxy.Core;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton, typeof (IProxyInfoIpProvider<IServerProxyListRepository>))]
  public class ServerProxyInfoIpProvider: ProxyInfoIpProvider<IServerProxyListRepository> {
    public ServerProxyInfoIpProvider (IProxyListRepositoryProvider<IServerProxyListRepository> proxyListRepository,
      ITaskCompletionSourceService taskCompletionSourceService) : base (proxyListRepository,
      taskCompletionSourceService) { }
  }
}
