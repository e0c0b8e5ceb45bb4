/*
 * Pairs a latency with a proxy connections collection, both settable only during initialization.
 */
namespace Mobile.Domain.Connection
{
	public interface IAdvancedLatencyInfo
	{
		TimeSpan Latency { get; init; }
		IProxyConnectionsCollection ConnectionsCollection { get; init; }
	}
}
