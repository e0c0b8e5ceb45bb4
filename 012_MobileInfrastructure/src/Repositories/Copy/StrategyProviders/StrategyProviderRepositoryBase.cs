/*
 * Base for repositories that hold a paged, keyed list of strategy providers on the main thread,
 * filled one page at a time by the subclass's LoadStrategyProviders. Provider objects are shared
 * through the strategy provider cache, so the list and the cache hold the same instance for an id,
 * and loads merge new data into the cached one. Loads are tied to a session cancellation token.
 * The session is cancelled when the loader becomes not ready. When the loader is ready again, the
 * session is recreated, the list cleared and the first page loaded. Subclasses react through the
 * PrepareStrategyProvider, OnLoadMoreAsyncCompleted and OnStrategyProviderStopped hooks.
 */
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Repositories.Collections.Dictionary;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.TryResult;
using static Core.Tools.Extensions.CancellationTokenSourceExtensions;
using static Mobile.Domain.TryResult.TryResult;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    public abstract class StrategyProviderRepositoryBase : ReadyStatusWrapper, IStrategyProviderRepositoryBase
    {
        private readonly IStrategyProviderLoader _strategyProviderLoader;
        private readonly IStrategyProvidersCache _strategyProvidersCache;
        private readonly RepositoryItemsDictionary<long, IStrategyProvider> _strategyProvidersMap;
        private readonly IStrategyProviderStateEventsObserver _strategyProviderStateEventsObserver;
        private bool _isLoading;
        /// <summary>
        /// Token of the current session; loads here are linked to it, so ending the session source
        /// ends every load started under it.
        /// </summary>
        private System.Threading.CancellationToken _sessionCancellationToken;
        private System.Threading.CancellationTokenSource _sessionCancellationTokenSource;

        protected StrategyProviderRepositoryBase(IStrategyProviderLoader strategyProviderLoader,
                                                 IStrategyProvidersCache strategyProvidersCache,
                                                 IStrategyProviderStateEventsObserver strategyProviderStateEventsObserver)
                : base(strategyProviderLoader)
        {
            _strategyProviderLoader = strategyProviderLoader;
            _strategyProvidersCache = strategyProvidersCache;
            _strategyProviderStateEventsObserver = strategyProviderStateEventsObserver;

            _strategyProvidersMap =
                new RepositoryItemsDictionary<long, IStrategyProvider>(p => p.Id, ThreadKind.Main);

            _sessionCancellationTokenSource = new System.Threading.CancellationTokenSource();
            _sessionCancellationToken = _sessionCancellationTokenSource.Token;

            _strategyProviderLoader.Ready += OnStrategyProviderLoaderReady;
            _strategyProviderLoader.NotReady += OnStrategyProviderLoaderNotReady;

            _strategyProviderStateEventsObserver.Updated += OnStrategyProviderUpdated;
        }

        public IRepositoryItems<IStrategyProvider> StrategyProviders => _strategyProvidersMap;

        public bool IsLoading
        {
            get => _isLoading;
            // The setter raises IsLoadingChanged on every assignment, even when the value does not
            // change.
            private set
            {
                _isLoading = value;

                IsLoadingChanged.Raise();
            }
        }

        public event Action IsLoadingChanged;

        /// <summary>
        /// Collapses the TryResult: a failed lookup and a provider that does not exist both come
        /// back as null. Only the session token is passed, so only a session change cancels it.
        /// </summary>
        public async Task<IStrategyProvider> TryGetAsync(long id)
        {
            var result = await GetStrategyProviderOrNullAsync(id, _sessionCancellationToken);

            return result.IsSuccess ? result.Value : null;
        }

        /// <summary>
        /// Returns Fail when the loader is not ready, the load fails or either token is cancelled.
        /// Returns From(null) when the load succeeds but yields no provider, so callers can tell an
        /// unknown id from an unavailable service. A cached provider is returned without any
        /// request.
        /// </summary>
        public async Task<TryResult<IStrategyProvider>> GetStrategyProviderOrNullAsync(long strategyProviderId, System.Threading.CancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();

            if (!_strategyProviderLoader.IsReady)
            {
                return Fail<IStrategyProvider>();
            }

            var strategyProvider = _strategyProvidersCache.Get(strategyProviderId);

            if (strategyProvider != null)
            {
                return From(strategyProvider);
            }

            // Linking lets either the caller or a session change cancel the load; the using
            // disposes the linked source when this method ends.
            using var cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(_sessionCancellationToken, cancellationToken);
            var token = cts.Token;

            var requestResult = await _strategyProviderLoader.LoadAsync(strategyProviderId, token).HandleCancellation();

            // Cancellation is checked after the await too, so a result arriving after a session
            // change is discarded instead of cached; the null check covers a null result from
            // HandleCancellation.
            if (token.IsCancellationRequested || requestResult?.IsSuccess != true)
            {
                return Fail<IStrategyProvider>();
            }

            strategyProvider = requestResult.Value;

            if (strategyProvider == null)
            {
                return From<IStrategyProvider>(null);
            }

            _strategyProvidersCache.AddIfNew(strategyProvider);

            return From(strategyProvider);
        }

        /// <summary>
        /// Returns false without touching IsLoading when the loader is not ready, and false with
        /// IsLoading reset when the page load fails or is cancelled.
        /// </summary>
        public async Task<bool> LoadMoreAsync(System.Threading.CancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();

            if (!_strategyProviderLoader.IsReady)
            {
                return false;
            }

            using var cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(_sessionCancellationToken, cancellationToken);

            IsLoading = true;

            var token = cts.Token;
            var resultTry = await LoadStrategyProviders(token);

            if (token.IsCancellationRequested || resultTry == null || !resultTry.IsSuccess)
            {
                IsLoading = false;

                return false;
            }

            var strategyProviders = resultTry.Value;

            var newStrategyProviders = new List<IStrategyProvider>();

            // Each loaded provider is reconciled with the cache so the list holds the cached
            // instance: a new id is cached as loaded, and a known id has the loaded data merged
            // into its existing object.
            foreach (var provider in strategyProviders)
            {
                var existingStrategyProvider = _strategyProvidersCache.Get(provider.Id);

                if (existingStrategyProvider == null)
                {
                    _strategyProvidersCache.AddIfNew(provider);
                    existingStrategyProvider = provider;
                }
                else
                {
                    // make sure that cache has the lates version of the strategy provider
                    existingStrategyProvider.Update(provider);
                }

                PrepareStrategyProvider(existingStrategyProvider);

                // Providers already listed are updated in place but not added again. For example,
                // a page of 3 where one id is already listed grows the list by 2, while
                // OnLoadMoreAsyncCompleted still receives 3.
                if (!_strategyProvidersMap.ContainsKey(provider.Id))
                {
                    newStrategyProviders.Add(existingStrategyProvider);
                }
            }

            _strategyProvidersMap.AddRange(newStrategyProviders);

            OnLoadMoreAsyncCompleted(strategyProviders.Count);

            IsLoading = false;

            return true;
        }

        protected abstract Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadStrategyProviders(System.Threading.CancellationToken token);

        protected void RemoveStrategyProviderById(long id)
        {
            _strategyProvidersMap.RemoveByKey(id);
        }

        protected void AddStrategyProvider(IStrategyProvider strategyProvider)
        {
            _strategyProvidersMap.Add(strategyProvider);
        }

        protected virtual void PrepareStrategyProvider(IStrategyProvider provider)
        {
        }

        protected virtual void OnLoadMoreAsyncCompleted(int loadedStrategyProvidersCount)
        {
        }

        /// <summary>
        /// Only the Stopped status reaches a subclass hook; Updated, Running and Unknown are
        /// ignored, and any other status value throws.
        /// </summary>
        private void OnStrategyProviderUpdated(IStrategyProvider strategyProvider)
        {
            switch (strategyProvider.Status)
            {
                case StrategyProviderStatus.Stopped:
                        OnStrategyProviderStopped(strategyProvider);
                    break;
                case StrategyProviderStatus.Updated:
                case StrategyProviderStatus.Running:
                case StrategyProviderStatus.Unknown:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected virtual void OnStrategyProviderStopped(IStrategyProvider strategyProvider)
        {
        }

        protected void DeleteStrategyProviderFromCollection(long deletedStrategyProviderId)
        {
            _strategyProvidersMap.RemoveByKey(deletedStrategyProviderId);
        }

        private void OnStrategyProviderLoaderNotReady()
        {
            FailAllRequests();
        }

        /// <summary>
        /// Runs as an event handler, so the bool returned by the refresh is discarded.
        /// </summary>
        protected virtual async void OnStrategyProviderLoaderReady()
        {
            await RefreshStrategyProvidersCollection();
        }

        /// <summary>
        /// Order matters. Ending the old session first makes loads still in flight discard their
        /// results. The new session then gives the next load a live token, and clearing before
        /// loading rebuilds the list from empty. With CancellationToken.None, the session token is
        /// the only way to cancel this load.
        /// </summary>
        protected async Task<bool> RefreshStrategyProvidersCollection()
        {
            FailAllRequests();

            RecreateSessionCancellationTokenSource();

            _strategyProvidersMap.Clear();

            return await LoadMoreAsync(System.Threading.CancellationToken.None);
        }

        private void RecreateSessionCancellationTokenSource()
        {
            _sessionCancellationTokenSource = new System.Threading.CancellationTokenSource();

            _sessionCancellationToken = _sessionCancellationTokenSource.Token;
        }

        private void FailAllRequests()
        {
            _sessionCancellationTokenSource?.CancelAndDispose();

            // Dropping the reference makes a repeated call skip the source that was already
            // cancelled and disposed.
            _sessionCancellationTokenSource = null;
        }

        public override void Dispose()
        {
            // Handlers are detached before the session is ended so no Ready event can start a new
            // session after disposal.
            _strategyProviderLoader.Ready -= OnStrategyProviderLoaderReady;
            _strategyProviderLoader.NotReady -= OnStrategyProviderLoaderNotReady;

            _strategyProviderStateEventsObserver.Updated -= OnStrategyProviderUpdated;

            FailAllRequests();

            base.Dispose();
        }
    }
}
