using System.Collections.Generic;

namespace Mobile.Domain.Connection
{
    /// <summary>
    /// Connection from proxy to all plants.
    /// </summary>
    /// <param name="Plants">
    /// Info about all plants.
    /// </param>
    public record ProxyConnectionsInfo(IReadOnlyCollection<IPlantConnectionInfo> Plants) : IProxyConnectionsInfo;
}
