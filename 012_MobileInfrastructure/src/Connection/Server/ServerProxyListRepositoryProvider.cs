/*
 * Registers the server-typed repository provider. It takes the repository as Lazy, so constructing
 * the provider does not build ServerProxyListRepository; the repository is created only when its
 * Value is first read.
 */
using System;
using Core.Container;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton, typeof (IProxyListRepositoryProvider<IServerProxyListRepository>))]
  public sealed class ServerProxyListRepositoryProvider:
    ProxyListRepositoryProvider<IServerProxyListRepository> {
    public ServerProxyListRepositoryProvider (Lazy<IServerProxyListRepository> newProxyListRepository) :
      base (newProxyListRepository) { }
  }
}
