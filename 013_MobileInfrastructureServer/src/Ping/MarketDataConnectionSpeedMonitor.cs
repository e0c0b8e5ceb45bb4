using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Ping;

/// <summary>
/// Slow after a ping timeout or a ping slower than a second, Normal again after the next faster ping; Normal
/// until the first ping.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMarketDataConnectionSpeedMonitor))]
public sealed class MarketDataConnectionSpeedMonitor : IMarketDataConnectionSpeedMonitor, IDisposable
{
    private static readonly TimeSpan SlowPingTime = 1.Seconds();

    private readonly IMarketDataConnectionPingTimeoutMonitor _pingTimeoutMonitor;

    public MarketDataConnectionSpeedMonitor(IMarketDataConnectionPingTimeoutMonitor pingTimeoutMonitor)
    {
        _pingTimeoutMonitor = pingTimeoutMonitor;
        _pingTimeoutMonitor.PingReceived += OnPingReceived;
        _pingTimeoutMonitor.PingTimeout += OnPingTimeout;
    }

    public ConnectionSpeed ConnectionSpeed { get; private set; } = ConnectionSpeed.Normal;

    private void OnPingReceived(TimeSpan pingTime) =>
        ConnectionSpeed = pingTime > SlowPingTime ? ConnectionSpeed.Slow : ConnectionSpeed.Normal;

    private void OnPingTimeout() => ConnectionSpeed = ConnectionSpeed.Slow;

    public void Dispose()
    {
        _pingTimeoutMonitor.PingReceived -= OnPingReceived;
        _pingTimeoutMonitor.PingTimeout -= OnPingTimeout;
    }
}
