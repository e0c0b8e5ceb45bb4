
namespace Mobile.Infrastructure.Connection.Server
{
    public interface IServerProxyListDownloadManager
    {
    }
}
