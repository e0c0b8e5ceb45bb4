using System;

namespace Mobile.Domain.Connection
{
    /// <summary>
    /// Plant connection info.
    /// </summary>
    /// <param name="Environment">
    /// Proxy environment, like "prd", "dmo", "dev", "tst", "sim", "uat", "stg".
    /// </param>
    /// <param name="IsOnline">
    /// Indicates whether trading backend is online.
    /// </param>
    /// <param name="Plant">
    /// Plant, like "ct", "hotspot", "mt4", "mt5", "sirix".
    /// </param>
    /// <param name="MarketDataLatency">
    /// Latency between trading server and market data server. Null in case of errors.
    /// </param>
    public record PlantConnectionInfo(
        string Environment,
        bool IsOnline,
        string Plant,
        TimeSpan? MarketDataLatency) : IPlantConnectionInfo;
}
