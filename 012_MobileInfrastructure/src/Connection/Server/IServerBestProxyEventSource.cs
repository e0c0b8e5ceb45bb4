using Mobile.Domain.Connection.NewBPA;

namespace Mobile.Infrastructure.Connection.Server
{
    /// <summary>
    /// Tells the trading server's proxy list downloader that a new list is needed.
    /// </summary>
    public interface IServerBestProxyEventSource : IBestProxyEventSource
    {
    }
}
