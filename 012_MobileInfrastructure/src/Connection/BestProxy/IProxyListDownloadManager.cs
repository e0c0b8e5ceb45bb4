/*
 * Declares two asynchronous, cancellable operations that return IProxyConfiguration. One takes a
 * proxy array and a client IP string, and the other takes only the token.
 */
using System.Threading.Tasks;
using Mobile.Domain.Connection;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Connection.BestProxy
{
    public interface IProxyListDownloadManager
    {
        Task<IProxyConfiguration> UpdateConfigurationAsync(IProxyInfo[] proxyList, string clientIp, IPublicCancellationToken cancellationToken);
        Task<IProxyConfiguration> TryGetProxyListAsync(IPublicCancellationToken cancellationToken);
    }
}
