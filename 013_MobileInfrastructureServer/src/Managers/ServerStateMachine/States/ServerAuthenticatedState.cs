/*
 * Holds the logged-in phase: Enter stops the base class's timeout timer, resets the connection
 * proxy provider and watches the trading connection for a disconnect. Any disconnect, whatever its
 * reason, is passed on unchanged to the disconnected state, and Exit removes that handler.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Connections.Server;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine.States;

public class ServerAuthenticatedState : ServerConnectionStateBase
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ServerConnectionStateMachine");

    private readonly ITradingConnectionProxyProvider _connectionProxyProvider;
    private readonly ITradingConnection _tradingConnection;

    public ServerAuthenticatedState(
        IServerConnectionStateContext context,
        ITradingConnection tradingConnection,
        ITradingConnectionProxyProvider connectionProxyProvider) : base(context)
    {
        _tradingConnection = tradingConnection;
        _connectionProxyProvider = connectionProxyProvider;
    }

    /// <summary>
    /// Unlike the authenticating states, which report Disconnected, this state reports
    /// Authenticated.
    /// </summary>
    public override ServerConnectionState ConnectionState => ServerConnectionState.Authenticated;
    public override string Name => nameof(ServerAuthenticatedState);

    public override void Enter()
    {
        TimeoutTimer.Stop();

        _tradingConnection.Disconnected += OnTradingConnectionDisconnected;
        _connectionProxyProvider.Reset();
    }

    public override void Exit()
    {
        // Removes the single handler Enter added, so disconnects after leaving are no longer
        // forwarded.
        _tradingConnection.Disconnected -= OnTradingConnectionDisconnected;
    }

    private void OnTradingConnectionDisconnected(DisconnectReason disconnectReason)
    {
        _logger.Info($"{Name}: Trading connection disconnected, reason: {disconnectReason}");
        Transition.MoveToDisconnectedState(disconnectReason);
    }
}
