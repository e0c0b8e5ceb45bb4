/*
 * Base for async commands that edit watchlist symbols. The command is enabled only while the
 * popular-markets watchlist is ready and the current watchlist can be edited or duplicated.
 * Changes to either repository re-raise CanExecuteChanged, and Dispose removes both handlers.
 * Derived commands get the navigation service, the current-watchlist repository and a helper that
 * duplicates the popular-markets watchlist and makes the copy current.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands
{
    public abstract class EditSymbolsCommandBase : AsyncMobileCommandBase
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(EditSymbolsCommandBase));

        private readonly IDuplicateWatchlistService _duplicateWatchlistService;
        private readonly IPopularMarketsWatchlistRepository _popularMarketsWatchlistRepository;

        /// <summary>
        /// Protected so derived commands can read and replace the current watchlist directly.
        /// </summary>
        protected readonly ICurrentWatchlistRepository CurrentWatchlistRepository;

        protected EditSymbolsCommandBase(
            INavigationService navigationService,
            ICurrentWatchlistRepository currentWatchlistRepository,
            IPopularMarketsWatchlistRepository popularMarketsWatchlistRepository,
            IDuplicateWatchlistService duplicateWatchlistService)
            : base(true)
        {
            NavigationService = navigationService;
            CurrentWatchlistRepository = currentWatchlistRepository;
            _popularMarketsWatchlistRepository = popularMarketsWatchlistRepository;
            _duplicateWatchlistService = duplicateWatchlistService;

            // These handlers make the UI re-query CanExecute; they keep this command reachable
            // from the repositories until Dispose removes them.
            CurrentWatchlistRepository.CurrentChanged += RaiseCanExecuteChanged;
            _popularMarketsWatchlistRepository.IsReadyChanged += RaiseCanExecuteChanged;
        }

        protected INavigationService NavigationService { get; }

        /// <summary>
        /// Both conditions must hold; re-evaluated whenever either subscribed event fires.
        /// </summary>
        protected override bool CanExecuteForMainThread() =>
            _popularMarketsWatchlistRepository.IsReady &&
            CurrentWatchlistRepository.CanCurrentBeEditedOrDuplicated;


        /// <summary>
        /// Passes the popular-markets model together with an empty string array to the duplicate
        /// service, then installs the returned copy as the current watchlist.
        /// </summary>
        protected async Task DuplicatePopularMarketWatchlistAsync()
        {
            var defaultWatchlist = _popularMarketsWatchlistRepository.WatchlistModel;

            var watchlist = await _duplicateWatchlistService.DuplicateAsync(defaultWatchlist, Array.Empty<string>());

            // The await may let state change, so availability is checked again; a null result or a
            // command that is no longer executable leaves the current watchlist unchanged.
            if (watchlist is null || !CanExecuteForMainThread())
                return;

            _logger.Info($"DuplicatePopularMarketWatchlistAsync. Setting current watchlist to {watchlist}");

            CurrentWatchlistRepository.Current = watchlist;
        }

        public override void Dispose()
        {
            // Removes the same two handlers added in the constructor before the base class is
            // disposed.
            CurrentWatchlistRepository.CurrentChanged -= RaiseCanExecuteChanged;
            _popularMarketsWatchlistRepository.IsReadyChanged -= RaiseCanExecuteChanged;
            base.Dispose();
        }
    }
}
