/*
 * Downloads a proxy configuration from a URL within a timeout, asynchronously and cancellable.
 */
using Mobile.Domain.Connection;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.BestProxy;

public interface IProxyListDownloader
{
    Task<IProxyConfiguration> GetProxyListAsync( string url, TimeSpan timeout, IPublicCancellationToken cancellationToken );
}
