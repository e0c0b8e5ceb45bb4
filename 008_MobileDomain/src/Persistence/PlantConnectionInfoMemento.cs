/*
 * Persisted state of one plant connection. The strings default to empty, and the market data
 * latency may be null.
 */
namespace Mobile.Domain.Persistence
{
    public class PlantConnectionInfoMemento
    {
        public string Environment { get; set; } = string.Empty;
        public string Plant { get; set; } = string.Empty;
        public bool IsOnline { get; set; }
        public TimeSpan? MarketDataLatency { get; set; }
    }
}
