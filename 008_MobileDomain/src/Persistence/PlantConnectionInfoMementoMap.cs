/*
 * Registers how the mapper reads and writes each PlantConnectionInfoMemento property, keyed by the
 * property's name.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Persistence
{
    public class PlantConnectionInfoMementoMap : ClassMap<PlantConnectionInfoMemento>
    {
        public PlantConnectionInfoMementoMap()
        {
            Map(
                nameof(PlantConnectionInfoMemento.Environment),
                memento => memento.Environment,
                (memento, s) => memento.Environment = s);
            Map(
                nameof(PlantConnectionInfoMemento.Plant),
                memento => memento.Plant,
                (memento, s) => memento.Plant = s);
            Map(
                nameof(PlantConnectionInfoMemento.IsOnline),
                memento => memento.IsOnline,
                (memento, b) => memento.IsOnline = b);
            // Latency is stored as a nullable tick count and rebuilt with TimeSpan.FromTicks. Null
            // stays null, and 1.5 ms round-trips as 15000 ticks.
            Map(
                nameof(PlantConnectionInfoMemento.MarketDataLatency),
                memento => memento.MarketDataLatency?.Ticks,
                (memento, value) => memento.MarketDataLatency = value is null ? (TimeSpan?)null : TimeSpan.FromTicks(value.Value));
        }
    }
}
