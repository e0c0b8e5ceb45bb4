/*
 * Describes one plant connection: environment, plant name, online flag and an optional market data
 * latency.
 */
namespace Mobile.Domain.Connection;

public interface IPlantConnectionInfo
{
	string Environment { get; }
	bool IsOnline { get; }
	string Plant { get; }
	TimeSpan? MarketDataLatency { get; }
}
