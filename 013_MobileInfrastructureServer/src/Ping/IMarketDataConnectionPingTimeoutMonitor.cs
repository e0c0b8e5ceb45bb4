/*
 * Disposable monitor raising ping timeout and ping received events, the latter with a TimeSpan.
 */
using System;

namespace Mobile.Infrastructure.Server.Ping;

public interface IMarketDataConnectionPingTimeoutMonitor : IDisposable
{
    public event Action PingTimeout;
    public event Action<TimeSpan> PingReceived;
}
