/*
 * Keeps a paged, filtered list of copy strategy providers in step with the filter settings
 * storage, reconnections and app switching. The constructor subscribes to four events and starts a
 * first refresh. The filter change, sorting change, reconnect and app change handlers all lead
 * into the base class refresh, and Dispose removes the same four subscriptions. Each page comes
 * from the loader with the current settings: it skips the providers already held and asks for
 * LoadingLimit more, and the size of the page that comes back decides whether more pages are
 * offered. Providers reported as stopped are removed from the collection.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.Domain.Repositories;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.Domain.TryResult;
using Mobile.Infrastructure.Server.Reconnect;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    [Export(typeof(IFilteredStrategyProviderRepository))]
    public sealed class FilteredStrategyProviderRepository : StrategyProviderRepositoryBase, IFilteredStrategyProviderRepository
    {
        /// <summary>
        /// Page size for each request. A page of exactly this many items is taken to mean more may
        /// follow.
        /// </summary>
        public const int LoadingLimit = 20;
        private readonly ICopyAvailableRequestsStatusService _copyAvailableRequestsStatusService;
        private readonly ICurrentAppService _currentAppService;
        private readonly IReconnectionService _reconnectionService;
        /// <summary>
        /// This is the same loader object passed to the base constructor, kept here through its
        /// filtered interface so LoadFilteredAsync can be called.
        /// </summary>
        private readonly IFilteredStrategyProviderLoader _strategyProviderLoader;
        private readonly IStrategyProvidersFilterSettingsStorage _strategyProvidersFilterSettingsStorage;
        /// <summary>
        /// Starts true so the first page can be requested before any load has completed.
        /// </summary>
        private bool _canLoadMore = true;

        public FilteredStrategyProviderRepository(
            IStrategyProvidersFilterSettingsStorage strategyProvidersFilterSettingsStorage,
            IFilteredStrategyProviderLoader strategyProviderLoader,
            ICopyAvailableRequestsStatusService copyAvailableRequestsStatusService,
            IStrategyProvidersCache strategyProvidersCache,
            IStrategyProviderStateEventsObserver strategyProviderStateEventsObserver,
            IReconnectionService reconnectionService,
            ICurrentAppService currentAppService)
            : base(strategyProviderLoader, strategyProvidersCache, strategyProviderStateEventsObserver)
        {
            _strategyProvidersFilterSettingsStorage = strategyProvidersFilterSettingsStorage;
            _strategyProviderLoader = strategyProviderLoader;
            _copyAvailableRequestsStatusService = copyAvailableRequestsStatusService;
            _reconnectionService = reconnectionService;
            _currentAppService = currentAppService;
            // Each of these four subscriptions is undone in Dispose; a new subscription added here
            // needs a matching removal there.
            _strategyProvidersFilterSettingsStorage.SettingsChanged += RefreshStrategyProvidersCollectionWithNewFilter;
            _strategyProvidersFilterSettingsStorage.SortingChanged += RefreshStrategyProvidersCollectionWithNewSorting;
            _reconnectionService.Reconnected += RefreshStrategyProvidersCollectionOnExternalEvent;
            _currentAppService.Changed += RefreshStrategyProvidersCollectionOnExternalEvent;
            // The first load runs during construction, after every handler is wired, so the list
            // fills without waiting for a settings change.
            RefreshStrategyProvidersCollectionWithNewFilter();
        }

        public bool CanLoadMore
        {
            get => _canLoadMore;
            private set
            {
                // CanLoadMoreChanged fires only when the value really changes, not on every
                // assignment.
                if (_canLoadMore == value) return;
                _canLoadMore = value;
                CanLoadMoreChanged.Raise();
            }
        }

        public event Action CanLoadMoreChanged;
        public event Action SortingApplied;

        private async void RefreshStrategyProvidersCollectionOnExternalEvent()
        {
            // Reconnects and app switches reload the list only while the copy app is selected;
            // otherwise they are ignored.
            if (_currentAppService.SelectedApp != AppKind.CopyApp)
            {
                return;
            }

            await RefreshStrategyProvidersCollection();
        }

        private async void RefreshStrategyProvidersCollectionWithNewFilter()
        {
            await RefreshStrategyProvidersCollection();
        }

        private async void RefreshStrategyProvidersCollectionWithNewSorting()
        {
            // SortingApplied is raised only when the refresh returns true, so a reload that does
            // not succeed does not announce the new order.
            if (await RefreshStrategyProvidersCollection()) SortingApplied.Raise();
        }

        protected override void OnLoadMoreAsyncCompleted(int loadedStrategyProvidersCount)
        {
            base.OnLoadMoreAsyncCompleted(loadedStrategyProvidersCount);
            // A full page of 20 keeps loading open. A page of 13 means the end was reached, so
            // CanLoadMore turns false and CanLoadMoreChanged fires.
            CanLoadMore = loadedStrategyProvidersCount == LoadingLimit;
            _copyAvailableRequestsStatusService.SetFilteredStrategiesLoaded();
        }

        protected override void OnStrategyProviderLoaderReady()
        {
            // Reset to true when the loader becomes ready, before the base handler runs.
            CanLoadMore = true;
            base.OnStrategyProviderLoaderReady();
        }

        protected override Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadStrategyProviders(CancellationToken cancellationToken)
        {
            // Skip equals the number already held: with 40 providers loaded, the request asks for
            // up to 20 starting after the first 40.
            var strategyProviderCount = StrategyProviders.Count;
            return _strategyProviderLoader
                .LoadFilteredAsync(_strategyProvidersFilterSettingsStorage.CurrentSettings, strategyProviderCount, LoadingLimit, cancellationToken)
                .HandleCancellation();
        }

        protected override void OnStrategyProviderStopped(IStrategyProvider strategyProvider)
        {
            base.OnStrategyProviderStopped(strategyProvider);
            // After the base handling, the stopped provider is removed from the filtered list by
            // its Id.
            DeleteStrategyProviderFromCollection(strategyProvider.Id);
        }

        public override void Dispose()
        {
            // Removes the same handlers added in the constructor so the storage and services stop
            // calling into a disposed repository.
            _strategyProvidersFilterSettingsStorage.SettingsChanged -= RefreshStrategyProvidersCollectionWithNewFilter;
            _strategyProvidersFilterSettingsStorage.SortingChanged -= RefreshStrategyProvidersCollectionWithNewSorting;
            _reconnectionService.Reconnected -= RefreshStrategyProvidersCollectionOnExternalEvent;
            _currentAppService.Changed -= RefreshStrategyProvidersCollectionOnExternalEvent;
            base.Dispose();
        }
    }
}
