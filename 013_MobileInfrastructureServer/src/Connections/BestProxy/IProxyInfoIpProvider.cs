/*
 * Exposes a repository-typed client IP, defaulted until initialized; callers can await
 * initialization with a timeout and watch ClientIpUpdated.
 */
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.BestProxy;

public interface IProxyInfoIpProvider<TProxyListRepository>
    where TProxyListRepository : IProxyListRepository
{
    bool IsInitialized { get; }
    string ClientIpOrDefaultIfUninitialized { get; }

    Task<bool> TryWaitForInitializationWithTimeout( TimeSpan timeout, IPublicCancellationToken publicCancellationToken );
    event Action ClientIpUpdated;
}
