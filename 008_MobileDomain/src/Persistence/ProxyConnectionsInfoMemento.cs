/*
 * Persisted proxy server node with its plant connections. The name defaults to empty and the
 * plants to an empty array.
 */
namespace Mobile.Domain.Persistence
{
    public class ProxyConnectionsInfoMemento
    {
        public string ServerNodeName { get; set; } = string.Empty;
        public PlantConnectionInfoMemento[] Plants { get; set; } = Array.Empty<PlantConnectionInfoMemento>();
    }
}
