/*
 * Asynchronously returns advanced latency info for one host name.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Measure;

public interface IFakeProxyLatencyMeasurer
{
    Task<IAdvancedLatencyInfo> GetLatencyInfo( string host );
}
