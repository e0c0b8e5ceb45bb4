/*
 * A switch that stops and restores automatic connection. TurnOff pauses the auto-connect service,
 * keeps the returned token, and disconnects from CId and the server where they are still up.
 * TurnOn disposes the token to end the pause. Both methods check only whether a token is held, so
 * repeated TurnOff calls keep the first pause, and TurnOn without a prior TurnOff only logs.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection;
using Mobile.ViewModels.Services.AutoConnect;

namespace Mobile.Infrastructure.Connection.Trade {
  [Export (InstanceKind.Singleton, typeof (IConnectionTumblerSwitch))]
  public class ConnectionTumblerSwitch: IConnectionTumblerSwitch {
    static readonly ILogger _logger = LoggerFactory.GetClassLogger ("ConnectionTumblerSwitch");
    readonly IAutoConnectService _autoConnectService;
    readonly IConnectionManager _connectionManager;
    IDisposable? _pauseToken;

    public ConnectionTumblerSwitch (IAutoConnectService autoConnectService, IConnectionManager connectionManager) {
      _autoConnectService = autoConnectService;
      _connectionManager = connectionManager;
    }

    ServerConnectionState CServerState => _connectionManager.Server.State;
    Domain.CId.CIdMainConnectionState CIdState => _connectionManager.CId.Status.Value.State;

    public void TurnOn () {
      if (_pauseToken == null) {
        _logger.Info ("IAutoConnectService is not paused");
        return;
      }

      _logger.Info ("TurnOn");
      LogServerAndHubStates ();

      // Disposing the token lifts the pause; clearing the field lets the next TurnOff take a new
      // one.
      _pauseToken?.Dispose ();
      _pauseToken = null;
    }

    public void TurnOff (DisconnectReason disconnectReason) {
      if (_pauseToken == null) { _pauseToken = _autoConnectService.Pause (); }
      else { _logger.Info ("IAutoConnectService is already paused"); }

      _logger.Info ("TurnOff Disconnect from cID and cServer");
      LogServerAndHubStates ();

      if (CIdState != Domain.CId.CIdMainConnectionState.Offline) { _connectionManager.DisconnectFromCId (disconnectReason); }
      if (CServerState != ServerConnectionState.NotConnected) { _connectionManager.DisconnectFromServer (disconnectReason); }
    }

    void LogServerAndHubStates () {
      // PadLeft(15) right-aligns the labels: "cID State: " has 11 characters and gets 4 leading
      // spaces, while "cServer State: " already has 15, so both values start in the same column.
      _logger.Info ("cID State: ".PadLeft (15) + CIdState.ToString ());
      _logger.Info ("cServer State: ".PadLeft (15) + CServerState.ToString ());
    }
  }
}
