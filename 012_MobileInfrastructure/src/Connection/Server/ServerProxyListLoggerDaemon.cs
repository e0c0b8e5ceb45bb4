/*
 * Logs the best server proxy sequence for the current trader's environment whenever the current
 * trader account changes. The change handler builds one message through LogProxies and writes it
 * as a single Info entry. LogProxies asks the server repository for the ordered sequence, and the
 * repository waits until its proxy list cache is updated or downloaded before answering.
 */
using System.Text;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.User;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Connection.Server {

  [Export (InstanceKind.Singleton)]
  public sealed class ServerProxyListLoggerDaemon: ProxyListLoggerDaemon<IServerProxyListRepository> {
    readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

    public ServerProxyListLoggerDaemon (
      IProxyListRepositoryProvider<IServerProxyListRepository> proxyListRepositoryProvider,
      IBuildConfiguration buildConfiguration,
      ICurrentTraderAccountProvider currentTraderAccountProvider) : base (proxyListRepositoryProvider,
      buildConfiguration) {
      _currentTraderAccountProvider = currentTraderAccountProvider;
      _currentTraderAccountProvider.CurrentTraderAccountChanged += OnCurrentTraderAccountChanged;
    }


    /// <summary>
    /// As an async void event handler it hands control back to the event raiser at the first await,
    /// and the log line is written only after the repository's wait completes.
    /// </summary>
    async void OnCurrentTraderAccountChanged ()
    {
      var logMessage = new StringBuilder ();

      await LogProxies (logMessage);

      Logger.Info (logMessage.ToString ());
    }

    protected override async Task LogProxies (StringBuilder stringBuilder)
    {
      var currentTraderAccount = _currentTraderAccountProvider.CurrentTraderAccount;

      if (currentTraderAccount != null)
      {
        stringBuilder.AppendLine ("Current BPA Trading proxy list:");

        // No cancellation is used, so this waits as long as the repository waits for its list;
        // each proxy becomes one line through the base class's FormatForLog.
        foreach (Domain.Connection.IProxyInfo proxyInfo in await ProxyListRepository
            .CreateBestProxySequenceAsync (currentTraderAccount.Environment, PublicCancellationToken.None))
          stringBuilder.AppendLine (FormatForLog (proxyInfo));
      }
      else
        stringBuilder.AppendLine ("Current trader account is not set. Cannot range");
    }

    public override void Dispose () {
      _currentTraderAccountProvider.CurrentTraderAccountChanged -= OnCurrentTraderAccountChanged;
      base.Dispose ();
    }
  }
}
