/*
 * Makes the watchlists that contain a symbol match a requested set. Each cloud watchlist is
 * compared with the requested ids, and the symbol is added where it is missing and requested, or
 * removed where it is present and not requested. Each add is followed by an analytics event.
 * Readiness comes from the watchlist manager through the base wrapper, and one instance is shared
 * per container.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Watchlist;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists
{
    [Export(typeof(ISymbolInWatchlistsAdjustService), InstanceKind.SingleInstancePerContainer)]
    public class SymbolInWatchlistsAdjustService : ReadyStatusWrapper, ISymbolInWatchlistsAdjustService
    {
        private readonly IAnalyticService _analyticService;
        private readonly IWatchlistManagerService _watchlistManagerService;
        private readonly ICloudWatchlistRepository _watchlistRepository;

        public SymbolInWatchlistsAdjustService(
            IWatchlistManagerService watchlistManagerService,
            ICloudWatchlistRepository watchlistRepository,
            IAnalyticService analyticService)
            : base(watchlistManagerService)
        {
            _watchlistManagerService = watchlistManagerService;
            _watchlistRepository = watchlistRepository;
            _analyticService = analyticService;
        }

        /// <summary>
        /// Example for symbol X: repository A{X}, B{}, C{X}, request [A, B] gives an add to B and a
        /// removal from C, and A is left alone. Matching is by Id, and requested ids that are not
        /// in the repository are ignored.
        /// </summary>
        public void AdjustWatchlistsWithSymbol(string symbolName, string assetClassName, IDynamicWatchlistModel[] watchlistsWhereSymbolShouldBe)
        {
            var watchlistsToAddSymbol = new List<IDynamicWatchlistModel>();
            var watchlistsToRemoveSymbol = new List<IDynamicWatchlistModel>();

            // Ids are taken once so each repository watchlist is matched by Id rather than by
            // model reference.
            var ids = watchlistsWhereSymbolShouldBe.Select(model => model.Id).ToArray();
            foreach (var watchlist in _watchlistRepository.Watchlists)
            {
                // The add and remove conditions exclude each other, so a watchlist lands in at
                // most one list.
                if (ids.Contains(watchlist.Id)
                    && !watchlist.Symbols.Contains(symbolName))
                {
                    watchlistsToAddSymbol.Add(watchlist);
                }

                if (!ids.Contains(watchlist.Id)
                    && watchlist.Symbols.Contains(symbolName))
                {
                    watchlistsToRemoveSymbol.Add(watchlist);
                }
            }

            // All additions run before any removal; the lists were built from a snapshot taken
            // before either step.
            AddSymbolToWatchlistsIfNeeded(symbolName, assetClassName, watchlistsToAddSymbol);
            RemoveSymbolFromWatchlistsIfNeeded(symbolName, watchlistsToRemoveSymbol);
        }


        private void RemoveSymbolFromWatchlistsIfNeeded(string symbolName, IEnumerable<IDynamicWatchlistModel> watchlistsToRemoveSymbol)
        {
            foreach (var watchlistModel in watchlistsToRemoveSymbol)
            {
                _watchlistManagerService.RemoveSymbolFromWatchlist(watchlistModel, symbolName);
            }
        }

        /// <summary>
        /// Each added symbol is tracked straight after its add call, so one event is sent per
        /// watchlist that gains the symbol.
        /// </summary>
        private void AddSymbolToWatchlistsIfNeeded(string symbolName, string assetClass, IEnumerable<IDynamicWatchlistModel> watchlistsToAddSymbol)
        {
            foreach (var watchlistModel in watchlistsToAddSymbol)
            {
                _watchlistManagerService.AddSymbolToWatchlist(watchlistModel, symbolName);
                TrackAnalyticIfNeed(symbolName, assetClass, watchlistModel);
            }
        }

        private void TrackAnalyticIfNeed(string symbolName, string assetClass, IDynamicWatchlistModel watchlistModel)
        {
            // Size is the model's Symbols length, as read after the add call returned, plus one;
            // checked makes an int overflow throw instead of wrapping.
            var watchlistSize = checked(watchlistModel.Symbols.Length + 1);

            // The fixed "symbolOverview" source string labels where the symbol was added from.
            _analyticService.Track(new WatchlistSymbolAddedAnalyticEvent(
                "symbolOverview",
                watchlistSize,
                assetClass,
                symbolName,
                watchlistModel.Symbols));
        }
    }
}
