/*
 * Builds the watchlist list exposed through Items. When the popular-markets and cloud watchlist
 * repositories both report ready, the list is the popular-markets watchlist followed by every
 * cloud watchlist. Otherwise the cached watchlist is the only item. The constructor fills the list
 * once, then rebuilds it on cloud order changes, cloud collection changes or either repository's
 * Ready event. Dispose removes those four handlers. Each rebuild replaces the whole contents
 * instead of patching them.
 */
#nullable enable
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Watchlist;
using System.Linq;

namespace Mobile.Domain.Watchlist
{
    [Export(typeof(IAllWatchlistRepository))]
    public class AllWatchlistRepository : IAllWatchlistRepository
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AllWatchlistRepository));
        private readonly CachedWatchlistModel _cachedWatchlist;
        private readonly ICloudWatchlistRepository _cloudWatchlistRepository;
        /// <summary>
        /// Holds the list consumers see; every rebuild hands it a complete new sequence through
        /// ResetItems.
        /// </summary>
        private readonly ResettableRepositoryItems<IWatchlistModel> _items;
        private readonly IPopularMarketsWatchlistRepository _popularMarketsWatchlistRepository;

        public AllWatchlistRepository(ICloudWatchlistRepository cloudWatchlistRepository, IPopularMarketsWatchlistRepository popularMarketsWatchlistRepository, CachedWatchlistModel cachedWatchlist)
        {
            _cloudWatchlistRepository = cloudWatchlistRepository;
            _popularMarketsWatchlistRepository = popularMarketsWatchlistRepository;
            _cachedWatchlist = cachedWatchlist;

            _items = new ResettableRepositoryItems<IWatchlistModel>();
            // Initial fill, so Items reflects the current readiness state before any of the events
            // below fires.
            RecreateItemsIfNeeded();

            _cloudWatchlistRepository.OrderChanged += RecreateItemsIfNeeded;
            _cloudWatchlistRepository.Watchlists.Changed += RecreateItemsIfNeeded;
            _cloudWatchlistRepository.Ready += RecreateItemsIfNeeded;
            _popularMarketsWatchlistRepository.Ready += RecreateItemsIfNeeded;
        }

        public IResettableRepositoryItems<IWatchlistModel> Items => _items;

        /// <summary>
        /// Must mirror the four constructor subscriptions; any handler left attached keeps
        /// rebuilding a disposed instance.
        /// </summary>
        public void Dispose()
        {
            _cloudWatchlistRepository.OrderChanged -= RecreateItemsIfNeeded;
            _cloudWatchlistRepository.Watchlists.Changed -= RecreateItemsIfNeeded;
            _cloudWatchlistRepository.Ready -= RecreateItemsIfNeeded;
            _popularMarketsWatchlistRepository.Ready -= RecreateItemsIfNeeded;
        }

        /// <summary>
        /// Rebuilds on every call; nothing compares the new list with the current items.
        /// </summary>
        private void RecreateItemsIfNeeded()
        {
            // ToList evaluates the lazy Concat once, so the logged count and the items passed to
            // ResetItems come from the same snapshot.
            var watchlistToUpdate = TryRecreateCloudAndSyntheticWatchlists().ToList();
            _logger.Info($"Reset. Watchlist Count: {watchlistToUpdate.Count}");
            _items.ResetItems(watchlistToUpdate);
        }

        private System.Collections.Generic.IEnumerable<IWatchlistModel> TryRecreateCloudAndSyntheticWatchlists()
        {
            // Example: popular markets ready but cloud not gives false, so only the cached
            // watchlist is returned and the logged count is 1.
            var allServicesReady = _popularMarketsWatchlistRepository.IsReady && _cloudWatchlistRepository.IsReady;
            _logger.Info($"Watchlist services ready: {allServicesReady}, " +
                         $"PopularMarketsWatchlistRepository.IsReady: {_popularMarketsWatchlistRepository.IsReady}, " +
                         $"CloudWatchlistRepository.IsReady: {_cloudWatchlistRepository.IsReady}");

            // The popular-markets watchlist always comes first, then the cloud watchlists in the
            // cloud repository's own order.
            return allServicesReady
                ? _popularMarketsWatchlistRepository.WatchlistModel.AsArray().Concat(_cloudWatchlistRepository.Watchlists)
                : _cachedWatchlist.AsArray();
        }
    }
}
