/*
 * Maps a proxy node memento for the mapper. The server node name is mapped as a single value and
 * the plant array as a collection, each keyed by its property name and written back through its
 * setter lambda.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Persistence
{
    public class ProxyConnectionsInfoMementoMap : ClassMap<ProxyConnectionsInfoMemento>
    {
        public ProxyConnectionsInfoMementoMap()
        {
            Map(
                nameof(ProxyConnectionsInfoMemento.ServerNodeName),
                memento => memento.ServerNodeName,
                (memento, name) => memento.ServerNodeName = name);
            MapAsCollection(
                nameof(ProxyConnectionsInfoMemento.Plants),
                memento => memento.Plants,
                (memento, plants) => memento.Plants = plants);
        }
    }
}
