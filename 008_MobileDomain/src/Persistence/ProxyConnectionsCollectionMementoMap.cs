/*
 * Maps the ProxyConnections array as a collection under its property name, reading the whole array
 * and replacing it on the memento.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Persistence
{
    public class ProxyConnectionsCollectionMementoMap : ClassMap<ProxyConnectionsCollectionMemento>
    {
        public ProxyConnectionsCollectionMementoMap()
        {
            MapAsCollection(
                nameof(ProxyConnectionsCollectionMemento.ProxyConnections),
                memento => memento.ProxyConnections,
                (memento, mementoes) => memento.ProxyConnections = mementoes);
        }
    }
}
