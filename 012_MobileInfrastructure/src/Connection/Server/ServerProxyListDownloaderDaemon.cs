/*
 * Starts the server proxy-list downloader, through the base daemon's Start, each time the trading
 * connection authenticates; the download loop itself lives in the base class.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Connection.Server {
  [Export (InstanceKind.Singleton)]
  public sealed class ServerProxyListDownloaderDaemon: ProxyListDownloaderDaemon<IServerBestProxyEventSource> {
    readonly ITradingConnection _connection;

    public ServerProxyListDownloaderDaemon (
      ITradingConnection connection,
      IProxyListDownloaderDaemonConstants constants,
      IServerBestProxyEventSource eventSource,
      ISingularAsyncOperationFactory singularAsyncOperationFactory) : base (constants,
      eventSource, singularAsyncOperationFactory) {
      _connection = connection;
      _connection.Authenticated += OnAuthenticated;
    }

    void OnAuthenticated () { Start (); }

    /// <summary>
    /// The base is disposed first and the Authenticated handler is removed after it, so once
    /// Dispose returns, authentication no longer calls Start.
    /// </summary>
    public override void Dispose () {
      base.Dispose ();
      _connection.Authenticated -= OnAuthenticated;
    }
  }
}
