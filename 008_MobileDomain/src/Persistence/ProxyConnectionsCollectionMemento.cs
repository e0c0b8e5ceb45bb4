/*
 * Persisted list of proxy connections, which defaults to empty rather than null.
 */
namespace Mobile.Domain.Persistence
{
    public class ProxyConnectionsCollectionMemento
    {
        public ProxyConnectionsInfoMemento[] ProxyConnections { get; set; } = Array.Empty<ProxyConnectionsInfoMemento>();
    }
}
