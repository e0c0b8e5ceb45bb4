/*
 * Reconnects the app by first tearing down any live CId and server connections and then asking the
 * auto-connect service to connect again. It subscribes to the server's Authenticated event at
 * construction and raises Reconnected on every authentication, not only on those that follow a
 * Reconnect call. Dispose removes that subscription.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Reconnect;
using Mobile.ViewModels.Services.AutoConnect;

namespace Mobile.Infrastructure.Connection.Reconnect {
  [Export (InstanceKind.Singleton, typeof (IReconnectionService))]
  public class MobileReconnectionService: IReconnectionService, IDisposable {
    static readonly ILogger _logger = LoggerFactory.GetClassLogger ("MobileReconnectionService");
    readonly IAutoConnectService _autoConnectService;
    readonly IConnectionManager _connectionManager;

    public MobileReconnectionService (IConnectionManager connectionManager, IAutoConnectService autoConnectService) {
      _connectionManager = connectionManager;
      _autoConnectService = autoConnectService;

      _connectionManager.Server.Authenticated += OnServerAuthenticated;
    }

    public void Reconnect (DisconnectReason disconnectReason) {
      _logger.Info ($"Reconnect {disconnectReason}");

      // Disconnecting first means the Connect call below starts from a disconnected state; the
      // same reason is passed to both disconnect calls.
      DisconnectIfNeeded (disconnectReason);

      // The login is null when no trader account is set, and the log then shows <NULL>.
      var currentLoginNumber = _connectionManager.Server.CurrentTraderAccount?.TraderLogin;
      _logger.Info ($"CurrentUserLogin: {currentLoginNumber.ToStringOrNullValue ("<NULL>")}");

      _autoConnectService.Connect ();
    }

    public event Action? Reconnected;

    public void DisconnectIfNeeded (DisconnectReason disconnectReason) {
      _logger.Info ($"cId Status: {_connectionManager.CId.Status.Value.State}");

      // Each disconnect is skipped when that side already reports offline or not connected.
      if (_connectionManager.CId.Status.Value.State != Domain.CId.CIdMainConnectionState.Offline) { _connectionManager.DisconnectFromCId (disconnectReason); }

      _logger.Info ($"cServer Status: {_connectionManager.Server.State}");

      if (_connectionManager.Server.State != ServerConnectionState.NotConnected) { _connectionManager.DisconnectFromServer (disconnectReason); }
    }

    void OnServerAuthenticated (AuthenticatedArgs a) { Reconnected.Raise (); }

    public void Dispose () { _connectionManager.Server.Authenticated -= OnServerAuthenticated; }
  }
}
