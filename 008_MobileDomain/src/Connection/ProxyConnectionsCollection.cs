using System.Collections.Generic;

namespace Mobile.Domain.Connection
{
    /// <summary>
    /// Connections from proxy to all plants.
    /// </summary>
    /// <param name="Connections">
    /// Dictionary of connections. Key - environment name. Value - all connections in the environment. 
    /// </param>
    public record ProxyConnectionsCollection(
        Dictionary<string, IProxyConnectionsInfo> Connections)
        : IProxyConnectionsCollection;
}
