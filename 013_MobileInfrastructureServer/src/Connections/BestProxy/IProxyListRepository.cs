/*
 * Repository of proxies and the client IP. It returns proxies for troubleshooting synchronously,
 * fetches the list asynchronously, refreshes it by force or from cache-or-download, and announces
 * new downloads.
 */
using Mobile.Domain.Connection;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.BestProxy;

public interface IProxyListRepository
{
    string ClientIp { get; }
    bool IsInitialized { get; }

    IReadOnlyCollection<IProxyInfo> GetAllProxiesForTroubleshooting();

    Task<IEnumerable<IProxyInfo>> GetProxyList( IPublicCancellationToken publicCancellationToken );

    Task ForceDownloadNewListAsync();
    Task UpdateCacheOrDownloadNewListAsync( IPublicCancellationToken publicCancellationToken );
    event Action NewProxyListDownloaded;
}
