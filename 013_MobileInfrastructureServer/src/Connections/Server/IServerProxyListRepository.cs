/*
 * Server-side proxy repository that adds best-sequence creation per environment, async or
 * synchronous, and an async fetch of the broker's current proxies.
 */
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Domain.Connection;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.Server;

public interface IServerProxyListRepository : IProxyListRepository
{
    Task<IEnumerable<IProxyInfo>> CreateBestProxySequenceAsync( string environment, IPublicCancellationToken publicCancellationToken );

    /// <summary>
    /// Synchronous variant that takes no cancellation token.
    /// </summary>
    IEnumerable<IProxyInfo> CreateBestProxySequence( string environment );

    Task<IReadOnlyCollection<IProxyInfo>> GetCurrentProxiesForBrokerAsync( IPublicCancellationToken publicCancellationToken );
}
