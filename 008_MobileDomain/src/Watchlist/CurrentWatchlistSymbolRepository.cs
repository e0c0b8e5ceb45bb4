/*
 * Keeps the current watchlist's symbols as a live collection of wrappers. The constructor first
 * fills Items from the persisted cache so something shows at once, then starts a refresh from the
 * server. The same refresh runs again whenever the current watchlist, its symbols or sort order,
 * or the symbol repository's readiness changes. Each refresh cancels the one before it. It
 * reconciles Items with the server list by symbol name, rewrites sort orders and caches, then
 * flips IsLoading and raises SymbolsOrderChanged. All of this starts on the main thread, which the
 * constructor and Dispose assert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;

namespace Mobile.Domain.Watchlist
{
    [Export(InstanceKind.Singleton, typeof(ICurrentWatchlistSymbolRepository))]
    public class CurrentWatchlistSymbolRepository : ICurrentWatchlistSymbolRepository
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICurrentWatchlistRepository _currentWatchlistRepository;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
        private readonly ISymbolRepository _symbolRepository;
        private readonly IWatchlistSymbolsCacheRepository _watchListCacheRepository;
        private readonly IWatchlistSymbolWrapperFactory _watchListSymbolFactory;
        private readonly IWatchlistSymbolsCacheService _watchlistSymbolsCacheService;
        private readonly IWatchlistSymbolsTradingIntervalsCacheService _watchlistSymbolsTradingIntervalsCacheService;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CurrentWatchlistSymbolRepository));
        /// <summary>
        /// Token source of the most recent refresh; it stays null until the first InitializeAsync,
        /// and it is replaced, never cleared.
        /// </summary>
        private IPrivateCancellationToken _initializationTokenSource;
        /// <summary>
        /// Starts true so the cached items count as loading until the first server refresh
        /// completes.
        /// </summary>
        private bool _isLoading = true;
        
        public CurrentWatchlistSymbolRepository(IBuildConfiguration buildConfiguration,
            IWatchlistSymbolsCacheRepository watchListCacheRepository,
            ICurrentWatchlistRepository currentWatchlistRepository,
            ISymbolRepository symbolRepository,
            IWatchlistSymbolWrapperFactory watchListSymbolFactory,
            IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory,
            IWatchlistSymbolsCacheService watchlistSymbolsCacheService,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IWatchlistSymbolsTradingIntervalsCacheService watchlistSymbolsTradingIntervalsCacheService)
        {
            ThreadAssert.IsMain();

            _buildConfiguration = buildConfiguration;
            _currentWatchlistRepository = currentWatchlistRepository;
            _watchListCacheRepository = watchListCacheRepository;
            _symbolRepository = symbolRepository;
            _watchListSymbolFactory = watchListSymbolFactory;
            _watchlistSymbolsCacheService = watchlistSymbolsCacheService;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
            _watchlistSymbolsTradingIntervalsCacheService = watchlistSymbolsTradingIntervalsCacheService;
            Items = repositoryItemsCollectionFactory.Create<IWatchlistSymbolWrapper>();

            // Each of these four events restarts the refresh, so a burst of changes leaves only
            // the last refresh running to the end.
            _currentWatchlistRepository.CurrentChanged += InitializeAsync;
            _symbolRepository.IsReadyChanged += InitializeAsync;
            _currentWatchlistRepository.SortOrderChanged += InitializeAsync;
            _currentWatchlistRepository.SymbolsChanged += InitializeAsync;

            // Cached items must be in Items before InitializeAsync, because UpdateItems diffs
            // against them and keeps the wrappers whose names are still present.
            SetupCachedSymbols();
            
            InitializeAsync();
        }
        
        public IRepositoryItemsCollection<IWatchlistSymbolWrapper> Items { get; }

        public bool IsLoading
        {
            get => _isLoading;
            // Raises IsLoadingChanged on every assignment, even when the value is unchanged.
            private set
            {
                _isLoading = value;
                // LoadedServerDataOnce latches: the first time IsLoading is set to false it
                // becomes true and stays true, even when later refreshes set IsLoading back to
                // true.
                if (!LoadedServerDataOnce)
                {
                    LoadedServerDataOnce = !value;
                }
                IsLoadingChanged.Raise();
            }
        }

        public event Action IsLoadingChanged;
        public event Action SymbolsOrderChanged;
        
        public bool LoadedServerDataOnce { get; private set; }

        /// <summary>
        /// Async void because it is used directly as an event handler; HandleCancellation absorbs
        /// the cancellation of a refresh that a newer one has replaced.
        /// </summary>
        private async void InitializeAsync()
        {
            CancelInitialization();
            _initializationTokenSource = _privateCancellationTokenFactory.Create();
            await UpdateSymbolsAsync(_initializationTokenSource.PublicToken).HandleCancellation();
        }

        private void SetupCachedSymbols()
        {
            // The cached mementos are turned into wrappers and ordered by their stored SortOrder,
            // so the list shows in the last saved order.
            var cachedSymbols = _watchListCacheRepository.Items.ToArray()
                .Select((item, _) => CreateWatchlistSymbolFromMemento(item))
                .OrderBy(s => s.WatchlistSymbolItem.SortOrder)
                .ToArray();
            Items.AddRange(cachedSymbols);
            _logger.Info($"Cached symbols applied: {string.Join(",", cachedSymbols.Select(symbol => symbol.WatchlistSymbolItem.Name))}.");
        }

        /// <summary>
        /// Runs one refresh: it waits for the symbol repository, fetches models for the current
        /// watchlist's names, filters them, reconciles Items, and persists the caches. A
        /// cancellation during either await stops it before Items is touched.
        /// </summary>
        private async Task UpdateSymbolsAsync(IPublicCancellationToken cancellationToken)
        {
            IsLoading = true;

            await _symbolRepository.ReadyAsync(cancellationToken);
            
            var watchListModel = _currentWatchlistRepository.Current;
            var symbolNames = watchListModel.Symbols;

            _logger.Info($"requesting symbols: {string.Join(", ", symbolNames)}. CurrentWatchList: {watchListModel.Name}");
                
            // The property pattern also drops null entries, and the array keeps the watchlist's
            // name order, which UpdateSortOrder uses as the new order.
            var symbols = (await _symbolRepository.GetSeveralSymbolModelsByNames(symbolNames, cancellationToken)).SymbolModels
                .Where(s => s is { IsEnabled: true, IsArchived: false })
                .ToArray();
                
            // With this build flag set, a symbol is dropped when either its base or its quote
            // asset is crypto.
            if (_buildConfiguration.IsCryptoInWatchlistDisabled)
            {
                symbols = symbols
                    .Where(x => x.BaseAsset.AssetType != AssetType.Crypto && x.QuoteAsset.AssetType != AssetType.Crypto)
                    .ToArray();
            }
                
            UpdateItems(symbols);
            SaveTradingIntervals(symbols);
            _watchlistSymbolsCacheService.Save();

            _logger.Info($"symbols updated: {string.Join(", ", symbols.Select(symbol => symbol.Name))}. CurrentWatchList: {watchListModel.Name}");

            IsLoading = false;
            
            // Raised after IsLoading is false, so handlers see the final order and the finished
            // loading state.
            SymbolsOrderChanged.Raise();
        }

        private void SaveTradingIntervals(IEnumerable<ISymbol> enabledSymbols)
        {
            _watchlistSymbolsTradingIntervalsCacheService.SetTradingIntervalsCacheAsync(enabledSymbols);
        }

        /// <summary>
        /// Reconciles by name. For example, with Items {A, B} and symbols [B, C], A is deleted and
        /// C is added, and B's wrapper is kept. The cache is then cleared and B gets sort order 0
        /// and C gets 1.
        /// </summary>
        private void UpdateItems(ISymbol[] symbols)
        {
            var itemsForDelete = Items.Where(i => symbols.All(symbol => i.WatchlistSymbolItem.Name != symbol.Name)).ToArray();
            var itemsForAdd = symbols.Where(s => Items.All(symbol => s.Name != symbol.WatchlistSymbolItem.Name)).ToArray();
            AddThenDeleteItems(itemsForAdd, itemsForDelete);
            // Comes after AddItems, which reads mementos from this same cache repository.
            _watchListCacheRepository.Clear();
            UpdateSortOrder(symbols);   
            // The count is the number of changes (adds plus deletes), not the size of the list.
            _logger.Info($"Server symbols applied. Count: {itemsForAdd.Length+itemsForDelete.Length}");
        }

        private void AddThenDeleteItems(IEnumerable<ISymbol> symbolsForAdd, IEnumerable<IWatchlistSymbolWrapper> symbolsForDelete)
        {
            DeleteItems(symbolsForDelete);
            AddItems(symbolsForAdd);
        }

        /// <summary>
        /// Each item's sort order is its index in the filtered server array. If a name occurs twice
        /// in symbols, both copies were added and both get the first index.
        /// </summary>
        private void UpdateSortOrder(ISymbol[] symbols)
        {
            foreach (var item in Items)
            {
                var newSortOrder = symbols.IndexOf(s => s.Name == item.WatchlistSymbolItem.Name);
                item.WatchlistSymbolItem.SortOrder = newSortOrder;
                _watchlistSymbolsCacheService.UpdateSortOrder(item.WatchlistSymbolItem, newSortOrder);
            }
        }

        private void AddItems(IEnumerable<ISymbol> symbols)
        {
            var items = symbols.Select(CreateWatchlistSymbolFromSymbolModel).ToArray();
            Items.AddRange(items);
        }

        /// <summary>
        /// Materialized once so that the same wrappers that are removed are also disposed; removal
        /// comes first, so Items never holds a disposed wrapper.
        /// </summary>
        private void DeleteItems(IEnumerable<IWatchlistSymbolWrapper> symbols)
        {
            var symbolsForDelete = symbols.ToArray();
            Items.RemoveRange(symbolsForDelete);
            symbolsForDelete.DisposeAll();
        }

        /// <summary>
        /// The wrapper is built from the cache repository's memento for this model, not directly
        /// from the model.
        /// </summary>
        private IWatchlistSymbolWrapper CreateWatchlistSymbolFromSymbolModel(ISymbol symbolModel)
        {
            var memento = _watchListCacheRepository.GetMemento(symbolModel);
            var item = _watchListSymbolFactory.Create(memento);
            return item;
        }

        private IWatchlistSymbolWrapper CreateWatchlistSymbolFromMemento(WatchlistSymbolMemento memento)
        {
            var item = _watchListSymbolFactory.Create(memento);
            return item;
        }

        /// <summary>
        /// Before the first refresh there is nothing to cancel.
        /// </summary>
        private void CancelInitialization()
        {
            if (_initializationTokenSource == null)
            {
                return;
            }
            _logger.Info($"CancelInitialization");
            _initializationTokenSource.Cancel();
        }

        /// <summary>
        /// Unsubscribes before cancelling, so no event can start a new refresh once disposal has
        /// begun; the wrappers are disposed last.
        /// </summary>
        public void Dispose()
        {
            ThreadAssert.IsMain();
            _currentWatchlistRepository.CurrentChanged -= InitializeAsync;
            _symbolRepository.IsReadyChanged -= InitializeAsync;
            _currentWatchlistRepository.SortOrderChanged -= InitializeAsync;
            _currentWatchlistRepository.SymbolsChanged -= InitializeAsync;
            CancelInitialization();
            Items.DisposeAll();
        }
    }
}
