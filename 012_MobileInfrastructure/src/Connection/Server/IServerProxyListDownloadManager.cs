/*
 * Extends IProxyListDownloadManager without adding any members of its own.
 */
using Mobile.Infrastructure.Connection.BestProxy;

namespace Mobile.Infrastructure.Connection.Server
{
    public interface IServerProxyListDownloadManager : IProxyListDownloadManager
    {
    }
}
