using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Reconnect;

/// <summary>
/// Reports a trading-server login that timed out and reconnects: the server state machine asks
/// for a reconnection after an authentication timeout, and this is the handler that does it.
/// </summary>
[Export(InstanceKind.Singleton)]
public class LoginTimeoutErrorReporter : IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(LoginTimeoutErrorReporter));

    private readonly Lazy<IReconnectionService> _reconnectionService;
    private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;

    public LoginTimeoutErrorReporter(IServerConnectionStatusProvider serverConnectionStatusProvider,
        Lazy<IReconnectionService> reconnectionService)
    {
        _serverConnectionStatusProvider = serverConnectionStatusProvider;
        _reconnectionService = reconnectionService;
        _serverConnectionStatusProvider.AuthenticationTimeoutNeedReconnection += OnAuthenticationTimeout;
    }

    private void OnAuthenticationTimeout()
    {
        _logger.Error("Login to the trading server timed out");
        _reconnectionService.Value.Reconnect(DisconnectReason.AuthenticationTimeout);
    }

    public void Dispose()
    {
        _serverConnectionStatusProvider.AuthenticationTimeoutNeedReconnection -= OnAuthenticationTimeout;
    }
}
