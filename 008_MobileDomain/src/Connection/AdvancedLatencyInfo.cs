using System;

namespace Mobile.Domain.Connection
{
    /// <summary>
    /// Latency with advanced diagnostic info.
    /// </summary>
    /// <param name="Latency">
    /// Time needed to send and receive a message.
    /// </param>
    /// <param name="ConnectionsCollection">
    /// Diagnostic info.
    /// </param>
    public record AdvancedLatencyInfo(TimeSpan Latency, IProxyConnectionsCollection ConnectionsCollection)
        : IAdvancedLatencyInfo;
}
