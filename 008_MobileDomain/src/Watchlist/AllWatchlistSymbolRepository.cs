/*
 * Collects the enabled, non-archived symbols named in any cloud watchlist or in the
 * popular-markets set, and raises Changed whenever an input to that set may have moved.
 * TryGetSymbolsAsync starts the popular-symbol load and waits until the three symbol-related
 * repositories are ready. It then unions watchlist and popular names and resolves them through the
 * symbol repository. Change tracking combines collection-level events with a listener on each
 * watchlist. The instance registers on existing watchlists in the constructor, on new ones through
 * ItemsAdded, and leaves them through ItemsRemoved and Dispose. Nothing is cached, so each call
 * rebuilds the symbol set.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Domain.Watchlist
{
    [Export(typeof(IAllWatchlistSymbolRepository))]
    public class AllWatchlistSymbolRepository : IAllWatchlistSymbolRepository, ISymbolsChangedEventListener
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AllWatchlistSymbolRepository));
        private readonly ICloudWatchlistRepository _cloudWatchlistRepository;
        private readonly ILazyPopularLightSymbolRepository _lazyPopularLightSymbolRepository;
        private readonly IPopularMarketsPerCountryRepository _popularMarketsPerCountryRepository;
        /// <summary>
        /// Resolves names to symbol models; its IsReady state also decides whether a lookup failure
        /// is logged.
        /// </summary>
        private readonly ISymbolRepository _symbolRepository;

        public AllWatchlistSymbolRepository(IPopularMarketsPerCountryRepository popularMarketsPerCountryRepository,
                                            ILazyPopularLightSymbolRepository lazyPopularLightSymbolRepository, ISymbolRepository symbolRepository,
                                            ICloudWatchlistRepository cloudWatchlistRepository)
        {
            _popularMarketsPerCountryRepository = popularMarketsPerCountryRepository;
            _lazyPopularLightSymbolRepository = lazyPopularLightSymbolRepository;
            _symbolRepository = symbolRepository;
            _cloudWatchlistRepository = cloudWatchlistRepository;

            // These handlers only signal Changed; listeners must call TryGetSymbolsAsync again to
            // obtain the new set.
            _lazyPopularLightSymbolRepository.IsReadyChanged += RaiseChanged;
            _popularMarketsPerCountryRepository.IsReadyChanged += RaiseChanged;
            _lazyPopularLightSymbolRepository.EnabledSymbols.Changed += RaiseChanged;
            _cloudWatchlistRepository.Watchlists.Changed += RaiseChanged;
            // ItemsAdded and ItemsRemoved keep the per-watchlist symbol listener in step with the
            // collection, so edits inside any current watchlist also reach Changed.
            _cloudWatchlistRepository.Watchlists.ItemsAdded += SubscribeForWatchlistsSymbolsChanged;
            _cloudWatchlistRepository.Watchlists.ItemsRemoved += UnsubscribeFromWatchlistsSymbolsChanged;

            // Covers watchlists already present, since ItemsAdded only reports later additions.
            SubscribeForWatchlistsSymbolsChanged(_cloudWatchlistRepository.Watchlists);
        }

        public event Action? Changed;

        public async Task<IReadOnlyCollection<ISymbol>> TryGetSymbolsAsync(IPublicCancellationToken cancellationToken)
        {
            // Called before the wait below, which includes this repository among those it waits
            // on.
            _lazyPopularLightSymbolRepository.LoadPopularSymbolsIfNeeded();
            // The cloud watchlist repository is not part of this wait, so watchlist names come
            // from whatever it holds at this moment.
            await Async.ReadyStatusAsyncAwaiter.ReadyAsync(
                cancellationToken,
                _lazyPopularLightSymbolRepository,
                _symbolRepository,
                _popularMarketsPerCountryRepository);

            var popularMarketSymbolNames = GetPopularMarketSymbolNames();
            var watchListSymbolNames = GetWatchListSymbolNames();
            // Union drops duplicates and keeps watchlist names first. For example, watchlists
            // [EURUSD, GBPUSD] plus popular [GBPUSD, XAUUSD] give [EURUSD, GBPUSD, XAUUSD].
            var symbolNames = watchListSymbolNames.Union(popularMarketSymbolNames).ToArray();
            var symbolsPromise = _symbolRepository.GetSeveralSymbolModelsByNames(symbolNames, cancellationToken);
            var promiseResult = await symbolsPromise;

            // Only GetSymbolError.Other yields an empty result; any other error value falls
            // through to filtering SymbolModels below.
            if (promiseResult.Error == GetSymbolError.Other)
            {
                // Failures while the symbol repository is not ready return empty without logging.
                if (_symbolRepository.IsReady)
                {
                    _logger.Info($"Symbols: {string.Join(",", symbolNames)}. Error: {promiseResult.Error}, {promiseResult.ErrorDescription}");
                    _logger.DevError("Failed to get several symbol models by names");
                }

                return Array.Empty<ISymbol>();
            }

            // Returns only symbols that are enabled and not archived, so the count can be smaller
            // than symbolNames.
            return promiseResult.SymbolModels.Where(s => s.IsEnabled && !s.IsArchived).ToArray();
        }

        /// <summary>
        /// Receives symbol changes from every subscribed watchlist; the id is ignored and each
        /// change raises the same Changed.
        /// </summary>
        public void OnSymbolsChanged(string id) => RaiseChanged();

        private IEnumerable<string> GetPopularMarketSymbolNames()
        {
            // Falls back to the names of the lazy repository's enabled symbols only when the
            // per-country list is empty. For example, no country entries and enabled symbols [A,
            // B] yield [A, B].
            var popularMarketSymbolNames = _popularMarketsPerCountryRepository.GetSymbolNames();
            if (!popularMarketSymbolNames.Any())
                popularMarketSymbolNames = _lazyPopularLightSymbolRepository.EnabledSymbols.Select(s => s.Name).ToArray();

            return popularMarketSymbolNames;
        }

        private void RaiseChanged() => Changed.Raise();

        /// <summary>
        /// Flattens the symbols of all cloud watchlists; a symbol in several watchlists appears
        /// several times until the Union above removes repeats.
        /// </summary>
        private IEnumerable<string> GetWatchListSymbolNames() => _cloudWatchlistRepository.Watchlists.SelectMany(watchlistModel => watchlistModel.Symbols);

        private void SubscribeForWatchlistsSymbolsChanged(IEnumerable<IDynamicWatchlistModel> watchlists)
        {
            foreach (var watchlist in watchlists)
                watchlist.SymbolsChangedEvent.AddListener(this, true);
        }

        private void UnsubscribeFromWatchlistsSymbolsChanged(IEnumerable<IDynamicWatchlistModel> watchlists)
        {
            foreach (var watchlist in watchlists)
                watchlist.SymbolsChangedEvent.RemoveListener(this);
        }

        /// <summary>
        /// Unsubscribes only from the watchlists present at disposal time, then removes every
        /// collection and readiness handler the constructor added.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeFromWatchlistsSymbolsChanged(_cloudWatchlistRepository.Watchlists);
            _lazyPopularLightSymbolRepository.IsReadyChanged -= RaiseChanged;
            _popularMarketsPerCountryRepository.IsReadyChanged -= RaiseChanged;
            _lazyPopularLightSymbolRepository.EnabledSymbols.Changed -= RaiseChanged;
            _cloudWatchlistRepository.Watchlists.Changed -= RaiseChanged;
            _cloudWatchlistRepository.Watchlists.ItemsAdded -= SubscribeForWatchlistsSymbolsChanged;
            _cloudWatchlistRepository.Watchlists.ItemsRemoved -= UnsubscribeFromWatchlistsSymbolsChanged;
        }
    }
}
