
namespace Mobile.Infrastructure.Connection.Server
{
    public interface IServerBestProxyEventSource
    {
        void Disposeispose ();
    }
}
