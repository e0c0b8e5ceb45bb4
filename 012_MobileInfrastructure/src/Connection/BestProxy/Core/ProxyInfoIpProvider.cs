/*
 * Exposes the client IP held by a server's proxy list repository, plus a one-time initialization
 * signal for callers that must wait for it. The signal is a completion source from the task
 * completion service. It is completed in the constructor when the repository is already
 * initialized, or otherwise on the first new list download. Later downloads only raise
 * ClientIpUpdated.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.TimeoutHelpers;
using Mobile.Infrastructure.Server.Connections.BestProxy;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    /// <summary>
    /// The client IP that a server's proxy list reported. It is known once the repository has a
    /// list; each newly downloaded list updates it and raises ClientIpUpdated.
    /// </summary>
    public abstract class ProxyInfoIpProvider<TProxyListRepository> : IProxyInfoIpProvider<TProxyListRepository>, IDisposable
        where TProxyListRepository : IProxyListRepository
    {
        private readonly IProxyListRepositoryProvider<TProxyListRepository> _proxyListRepositoryProvider;
        private readonly ITaskCompletionSourceService _taskCompletionSourceService;
        private readonly TaskCompletionSource<bool> _initialized;

        protected ProxyInfoIpProvider(
            IProxyListRepositoryProvider<TProxyListRepository> proxyListRepository,
            ITaskCompletionSourceService taskCompletionSourceService)
        {
            _proxyListRepositoryProvider = proxyListRepository;
            _taskCompletionSourceService = taskCompletionSourceService;
            _initialized = taskCompletionSourceService.CreateSource<bool>();

            // Subscribing before checking IsInitialized leaves no gap: a list that arrives between
            // the two steps still completes the source through the handler.
            Repository.NewProxyListDownloaded += OnNewProxyListDownloaded;
            if (Repository.IsInitialized)
            {
                _taskCompletionSourceService.TrySetResultForSource(_initialized, true);
            }
        }

        private TProxyListRepository Repository => _proxyListRepositoryProvider.Repository;

        public bool IsInitialized => Repository.IsInitialized;

        /// <summary>
        /// Returns null, the default for string, until the repository is initialized.
        /// </summary>
        public string ClientIpOrDefaultIfUninitialized => Repository.IsInitialized ? Repository.ClientIp : default;

        public event Action ClientIpUpdated;

        public async Task<bool> TryWaitForInitializationWithTimeout(TimeSpan timeout, IPublicCancellationToken publicCancellationToken)
        {
            // Asks the repository directly, so an initialized repository gives true without
            // waiting on the completion source.
            if (IsInitialized)
            {
                return true;
            }

            return await _taskCompletionSourceService.WaitForTaskCompletionSourceWithTimeout(_initialized, timeout, publicCancellationToken);
        }

        public void Dispose()
        {
            Repository.NewProxyListDownloaded -= OnNewProxyListDownloaded;
        }

        private void OnNewProxyListDownloaded()
        {
            // TrySetResult is used because every download after the first finds the source already
            // completed.
            _taskCompletionSourceService.TrySetResultForSource(_initialized, true);
            ClientIpUpdated?.Invoke();
        }
    }
}
