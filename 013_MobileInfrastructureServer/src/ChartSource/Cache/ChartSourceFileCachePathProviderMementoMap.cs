/*
 * Registers a getter and setter pair for each of the four memento properties, so the mapper can
 * read and write every field of ChartSourceFileCachePathProviderMemento.
 */
using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

public class ChartSourceFileCachePathProviderMementoMap : ClassMap<ChartSourceFileCachePathProviderMemento>
{
    public ChartSourceFileCachePathProviderMementoMap()
    {
        Map(memento => memento.GroupId,
            (memento, value) => memento.GroupId = value);

        Map(memento => memento.PriceStreamId,
            (memento, value) => memento.PriceStreamId = value);

        Map(memento => memento.EnvironmentName,
            (memento, value) => memento.EnvironmentName = value);

        Map(memento => memento.BrokerName,
            (memento, value) => memento.BrokerName = value);
    }
}
