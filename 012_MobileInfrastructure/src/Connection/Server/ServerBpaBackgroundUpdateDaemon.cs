/*
 * Specializes the generic proxy-list background update daemon for the server proxy repository. All
 * behavior comes from the base class; this type only fixes the repository type and forwards its
 * dependencies.
 */
using Core.Container;
using Mobile.Domain.Async;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Network;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.Server;
using Core.Tools.Timers.ActiveStateMainThreadTimer;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton)]
  public sealed class ServerBpaBackgroundUpdateDaemon: BpaBackgroundUpdateDaemon<IServerProxyListRepository> {
    /// <summary>
    /// Every dependency goes to the base constructor unchanged and in the same order; the
    /// repository provider is the server-typed one that ServerProxyListRepositoryProvider
    /// registers.
    /// </summary>
    public ServerBpaBackgroundUpdateDaemon (
        IProxyListRepositoryProvider<IServerProxyListRepository> proxyListRepositoryProvider,
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        INetworkStateBecomesConnectedProvider networkStateBecomesConnectedProvider,
        IActiveStateMainThreadTimerFactory activeStateMainThreadTimerFactory,
        IForegroundApplicationState foregroundApplicationState): base (
        proxyListRepositoryProvider, 
        singularAsyncOperationFactory, 
        networkStateBecomesConnectedProvider, 
        activeStateMainThreadTimerFactory, 
        foregroundApplicationState) { }
  }
}
