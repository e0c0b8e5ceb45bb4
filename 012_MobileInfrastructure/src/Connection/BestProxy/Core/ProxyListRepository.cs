/*
 * Holds the current proxy configuration and keeps it up to date. Construction starts a singular
 * async operation that loads proxies from the saved memento, or from the built-in configuration
 * when the memento is empty, refreshes them through the download manager, releases callers waiting
 * on the cache-update gate, and then requests a new list from the server. Two
 * TaskCompletionSources gate GetProxyList: one completes when the startup refresh ends, and the
 * other completes after each download attempt. Every update after construction goes through
 * SetCurrentConfiguration, which replaces CachedProxyConfiguration and raises
 * NewProxyListDownloaded. Readers fall back to the built-in proxies whenever the cached list is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.NewBPA;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Server.Connections.BestProxy;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    public abstract class ProxyListRepository<TProxyListMemento, TBestProxyEventSource> : IProxyListRepository, IDisposable
        where TProxyListMemento : class, IProxyListMemento
        where TBestProxyEventSource : IBestProxyEventSource
    {
        private readonly TBestProxyEventSource _bestProxyEventSource;
        private readonly IProxyConfiguration _builtInConfiguration;
        private readonly object _locker = new object();
        private readonly IProxyListDownloadManager _proxyListDownloadManager;
        private readonly IProxyListSettingsStorage<TProxyListMemento> _proxyListSettingsStorage;
        protected readonly ILogger Logger;

        /// <summary>
        /// Completed with null when the startup refresh step ends, whether it succeeds or not; it
        /// is never replaced, so later waits on it return at once.
        /// </summary>
        private readonly TaskCompletionSource<object> _proxyListUpdateCachedTaskCompletionSource;

        private readonly ISingularAsyncOperation _updateMementoAndDownloadProxyListOperation;
        /// <summary>
        /// True while RequestProxyListAsync is running; ForceDownloadNewListAsync checks it to join
        /// the running download instead of starting another.
        /// </summary>
        private bool _isProxyListDownloadInProgress;
        /// <summary>
        /// RequestProxyListAsync replaces this for each new download and completes it in a finally
        /// block; it is canceled when a newer request supersedes it.
        /// </summary>
        private TaskCompletionSource<object> _proxyListDownloadTaskCompletionSource;

        /// <summary>
        /// Starts as a configuration with no proxies, so GetCurrentProxyList returns the built-in
        /// proxies until the first successful update.
        /// </summary>
        protected IProxyConfiguration CachedProxyConfiguration;

        protected ProxyListRepository(IProxyConfiguration builtInConfiguration,
                                      IProxyListSettingsStorage<TProxyListMemento> proxyListSettingsStorage,
                                      IProxyListDownloadManager proxyListDownloadManager,
                                      TBestProxyEventSource bestProxyEventSource,
                                      ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            ThreadAssert.IsMain();
            _builtInConfiguration = builtInConfiguration;
            _proxyListSettingsStorage = proxyListSettingsStorage;
            _proxyListDownloadManager = proxyListDownloadManager;
            _bestProxyEventSource = bestProxyEventSource;
            Logger = LoggerFactory.GetClassLogger(GetType().Name);

            _proxyListUpdateCachedTaskCompletionSource = new TaskCompletionSource<object>();
            _proxyListDownloadTaskCompletionSource = new TaskCompletionSource<object>();
            CachedProxyConfiguration = new ProxyConfiguration(DateTime.UtcNow, "0.0.0.0", new IProxyInfo[0]);
            // The event source can ask for a forced download at any time; Dispose removes this
            // subscription.
            _bestProxyEventSource.DownloadListRequired += OnDownloadListRequired;
            // The operation is created and started here, so loading begins during construction,
            // before any caller asks for proxies.
            _updateMementoAndDownloadProxyListOperation = singularAsyncOperationFactory.Create("UpdateMementoAndDownloadProxyList", UpdateMementoAndDownloadProxyList);
            _updateMementoAndDownloadProxyListOperation.Start();
        }

        public event Action NewProxyListDownloaded;

        public bool IsInitialized { get; private set; }
        
        /// <summary>
        /// Lists the cached proxies first and the built-in ones after them, keeping any duplicates;
        /// for example, 3 cached and 2 built-in proxies give 5 entries.
        /// </summary>
        public IReadOnlyCollection<IProxyInfo> GetAllProxiesForTroubleshooting()
        {
            var list = new List<IProxyInfo>();

            list.AddRange(CachedProxyConfiguration.ProxyInfos);
            list.AddRange(_builtInConfiguration.ProxyInfos);

            return list;
        }

        /// <summary>
        /// Waits on the startup and download gates, makes one more download attempt if the cache is
        /// still empty, and then returns the cached list or the built-in fallback.
        /// </summary>
        public async Task<IEnumerable<IProxyInfo>> GetProxyList(IPublicCancellationToken publicCancellationToken)
        {
            await WaitUntilCacheUpdateOrListDownloaded(publicCancellationToken);

            if (CachedProxyConfiguration.ProxyInfos.IsEmpty())
            {
                Logger.Info("Do one more attempt to download proxy list and measure built-in.");
                await RequestProxyListAsync(publicCancellationToken);
            }

            return GetCurrentProxyList();
        }

        /// <summary>
        /// Only cancellation is swallowed; any other exception from the refresh or the forced
        /// download reaches the caller.
        /// </summary>
        public async Task UpdateCacheOrDownloadNewListAsync(IPublicCancellationToken publicCancellationToken)
        {
            try
            {
                await UpdateCacheOrDownloadNewListInner(publicCancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public string ClientIp => CachedProxyConfiguration.ClientIp;

        /// <summary>
        /// Awaits the completion source of a download that is already running; otherwise it starts
        /// a download that cannot be canceled.
        /// </summary>
        public async Task ForceDownloadNewListAsync()
        {
            Logger.Info("ForceDownloadNewListAsync started");

            if (_isProxyListDownloadInProgress)
            {
                await _proxyListDownloadTaskCompletionSource.Task.HandleCancellationForNullable<object>();
            }
            else
            {
                await RequestProxyListAsync(PublicCancellationToken.None);
            }
        }

        protected virtual async void OnDownloadListRequired()
        {
            Logger.Info("OnDownloadListRequired started");
            await ForceDownloadNewListAsync();
        }

        protected IReadOnlyCollection<IProxyInfo> GetCurrentProxyList()
        {
            if (CachedProxyConfiguration.ProxyInfos.Any())
            {
                return CachedProxyConfiguration.ProxyInfos;
            }

            return _builtInConfiguration.ProxyInfos;
        }

        /// <summary>
        /// The token is checked before and between the waits, but it is not passed to them, so once
        /// a wait has begun it lasts until that task completes.
        /// </summary>
        protected async Task WaitUntilCacheUpdateOrListDownloaded(IPublicCancellationToken publicCancellationToken)
        {
            if (publicCancellationToken.IsCanceled)
            {
                return;
            }

            if (CachedProxyConfiguration.ProxyInfos.IsEmpty())
            {
                await _proxyListUpdateCachedTaskCompletionSource.Task; //ждем обновление прокси листа
            }

            if (publicCancellationToken.IsCanceled)
            {
                return;
            }

            if (CachedProxyConfiguration.ProxyInfos.IsEmpty())
            {
                // The field is read at this moment, so the wait is on the newest download source
                // stored here.
                await _proxyListDownloadTaskCompletionSource.Task; //ждем загрузку нового прокси листа
            }
        }

        private async Task UpdateMementoAndDownloadProxyList(IPublicCancellationToken cancellationToken)
        {
            try
            {
                var proxyInfos = _proxyListSettingsStorage.GetProxyListFromMemento();
                
                // An empty memento falls back to the built-in list; when both are empty, the
                // refresh is skipped and the code goes straight to the download.
                if (proxyInfos.Length == 0)
                {
                    proxyInfos = _builtInConfiguration.ProxyInfos;
                }

                if (proxyInfos.Length > 0)
                {
                    var proxyConfiguration = await _proxyListDownloadManager.UpdateConfigurationAsync(proxyInfos, CachedProxyConfiguration.ClientIp, cancellationToken);
                    // A null result leaves the cache as it was.
                    if (!(proxyConfiguration is null))
                    {
                        SetCurrentConfiguration(proxyConfiguration);
                    }
                }
            }
            finally
            {
                // Because this is in the finally block, waiters are released even if the refresh
                // throws; in that case the download below does not run.
                _proxyListUpdateCachedTaskCompletionSource.TrySetResult(null);
            }

            await RequestProxyListAsync(cancellationToken);

            // Set only after both the refresh and the download finish; it stays false if either
            // one throws.
            IsInitialized = true;
        }

        protected async Task RequestProxyListAsync(IPublicCancellationToken cancellationToken)
        {
            Logger.Info("RequestProxyListAsync started");

            // A running download has its waiters canceled and gets a fresh source. A completed
            // source is also replaced, so new waiters block on this attempt. A pending source that
            // is not in progress, such as the one created in the constructor, is kept.
            if (_isProxyListDownloadInProgress)
            {
                _proxyListDownloadTaskCompletionSource.TrySetCanceled();
                _proxyListDownloadTaskCompletionSource = new TaskCompletionSource<object>();
            }
            else if (_proxyListDownloadTaskCompletionSource.Task.IsCompleted)
            {
                _proxyListDownloadTaskCompletionSource = new TaskCompletionSource<object>();
            }

            _isProxyListDownloadInProgress = true;

            try
            {
                // Whatever DownloadProxies returns, the finally block completes the current
                // source, which releases WaitUntilCacheUpdateOrListDownloaded even when no
                // configuration came back.
                var newProxyConfiguration = await DownloadProxies(cancellationToken);

                if (!(newProxyConfiguration is null))
                {
                    SetCurrentConfiguration(newProxyConfiguration);
                }
            }
            finally
            {
                _proxyListDownloadTaskCompletionSource.TrySetResult(null);
                _isProxyListDownloadInProgress = false;
            }
        }

        private async Task UpdateCacheOrDownloadNewListInner(IPublicCancellationToken cancellationToken)
        {
            // Refreshes the proxies of a copy of the cached configuration, keeping the current
            // client IP; a null result falls back to a forced download.
            var newProxyInfos = CachedProxyConfiguration.CreateCopy().ProxyInfos;

            var newProxyConfiguration = await _proxyListDownloadManager.UpdateConfigurationAsync(newProxyInfos, CachedProxyConfiguration.ClientIp, cancellationToken);
            if (newProxyConfiguration is null)
            {
                await ForceDownloadNewListAsync();
            }
            else
            {
                SetCurrentConfiguration(newProxyConfiguration);
            }
        }

        /// <summary>
        /// Tries the server list first; if that gives null, it refreshes the built-in proxies with
        /// the built-in client IP, and that result may also be null.
        /// </summary>
        private async Task<IProxyConfiguration> DownloadProxies(IPublicCancellationToken cancellationToken)
        {
              
            var proxyConfiguration = await _proxyListDownloadManager.TryGetProxyListAsync(cancellationToken);
            if (proxyConfiguration is not null)
            {
                return proxyConfiguration;
            }

            proxyConfiguration = await _proxyListDownloadManager.UpdateConfigurationAsync(_builtInConfiguration.ProxyInfos, _builtInConfiguration.ClientIp, cancellationToken);

            return proxyConfiguration;
        }

        /// <summary>
        /// Only the assignment is made under the lock; the event is raised after the lock is
        /// released.
        /// </summary>
        private void SetCurrentConfiguration(IProxyConfiguration proxyConfiguration)
        {
            Logger.Info($"SetCurrentConfiguration, ip: {proxyConfiguration.ClientIp}");
            lock (_locker)
            {
                CachedProxyConfiguration = proxyConfiguration;
            }
            NewProxyListDownloaded.Raise();
        }

        /// <summary>
        /// Unsubscribes from download requests and disposes the startup operation.
        /// </summary>
        public void Dispose()
        {
            _bestProxyEventSource.DownloadListRequired -= OnDownloadListRequired;
            _updateMementoAndDownloadProxyListOperation.Dispose();
        }
    }
}
