/*
 * Supplies the URL of the server proxy list, read once from the build configuration's
 * ServerPlistUrl when the singleton is created and fixed after that.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton, typeof (IServerBpaUrlProvider))]
  public sealed class ServerBpaUrlProvider: IServerBpaUrlProvider {
    public ServerBpaUrlProvider (IBuildConfiguration buildConfiguration) {
      ProxyListUrl = buildConfiguration.ServerPlistUrl;
    }

    public string ProxyListUrl { get; }
  }
}
