using Core.Container;
using Mobile.Domain.Connection.NewBPA;

namespace Mobile.Infrastructure.Connection.Server
{
    /// <summary>
    /// The trading server's counterpart of CIdBestProxyEventSource.
    /// </summary>
    [Export(typeof(IServerBestProxyEventSource))]
    public class ServerBestProxyEventSource : BestProxyEventSource, IServerBestProxyEventSource
    {
    }
}
