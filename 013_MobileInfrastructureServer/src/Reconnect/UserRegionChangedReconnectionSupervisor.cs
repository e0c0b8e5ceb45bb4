/*
 * Watches for the Cid status turning Authenticated from any other value. Each time it does, it
 * reads the current proxy name, stores it, and compares it with the name stored at the previous
 * authentication. Two differing non-null names trigger a reconnect with reason UserRegionChanged,
 * unless the trading connection is disconnected. The handler runs once at construction to catch an
 * already authenticated state.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Reconnect;

/// <summary>
/// The region shows in the proxy the cTrader ID connection authenticates through. When a new
/// authentication goes through another proxy than the previous one, the trading connection made
/// for the old region is connected again.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IUserRegionChangedReconnectionSupervisor))]
public class UserRegionChangedReconnectionSupervisor : IUserRegionChangedReconnectionSupervisor, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UserRegionChangedReconnectionSupervisor));

    private readonly ICIdMainConnectionStatusProvider _cIdStatusProvider;
    private readonly ICIdCurrentProxyInfoProvider _currentProxyInfoProvider;
    private readonly Lazy<IReconnectionService> _reconnectionService;
    private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
    private string _lastProxyName;
    /// <summary>
    /// Previous authenticated flag, so repeated Authenticated notifications count as one edge.
    /// </summary>
    private bool _wasAuthenticated;

    public UserRegionChangedReconnectionSupervisor(ICIdMainConnectionStatusProvider cIdStatusProvider,
        ICIdCurrentProxyInfoProvider currentProxyInfoProvider,
        IServerConnectionStatusProvider serverConnectionStatusProvider,
        Lazy<IReconnectionService> reconnectionService)
    {
        _cIdStatusProvider = cIdStatusProvider;
        _currentProxyInfoProvider = currentProxyInfoProvider;
        _serverConnectionStatusProvider = serverConnectionStatusProvider;
        _reconnectionService = reconnectionService;

        _cIdStatusProvider.Status.Invalidated += OnStatusChanged;
        OnStatusChanged();
    }

    private void OnStatusChanged()
    {
        var isAuthenticated = _cIdStatusProvider.Status.Value?.State == CIdMainConnectionState.Authenticated;
        var becameAuthenticated = isAuthenticated && !_wasAuthenticated;
        // Updated before the early return so that a drop out of Authenticated is recorded and the
        // next authentication counts as new.
        _wasAuthenticated = isAuthenticated;

        if (!becameAuthenticated)
        {
            return;
        }

        var proxyName = _currentProxyInfoProvider.CurrentProxyName;
        var previousProxyName = _lastProxyName;
        // Stored on every authentication, even when no reconnect follows, so the next comparison
        // is always against the latest proxy; a null name also clears the memory.
        _lastProxyName = proxyName;

        // Example: the first authentication through A only records A; a later one through B with
        // trading connected reconnects. Through A again, with a null name on either side, or with
        // trading disconnected, it only records the name.
        if (previousProxyName == null || proxyName == null || previousProxyName == proxyName ||
            _serverConnectionStatusProvider.State == ServerConnectionState.Disconnected)
        {
            return;
        }

        _logger.Info($"cTrader ID proxy changed from {previousProxyName} to {proxyName}; reconnecting");
        _reconnectionService.Value.Reconnect(DisconnectReason.UserRegionChanged);
    }

    public void Dispose()
    {
        _cIdStatusProvider.Status.Invalidated -= OnStatusChanged;
    }
}
