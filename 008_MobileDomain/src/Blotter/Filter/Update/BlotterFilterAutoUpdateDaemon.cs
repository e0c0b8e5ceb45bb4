/*
 * Keeps the blotter filter in step with the linked accounts and the watchlist symbols. The
 * constructor subscribes to readiness and change events of the filter repository, the partial
 * update service and the account repository, and each handler calls Start on one singular
 * operation that wraps UpdateFilter; watchlist changes also mark the blotter items for a refresh.
 * UpdateFilter checks readiness, updates symbols and then accounts, and reports the outcome
 * through IsReady. Dispose removes the same handlers that the constructor adds.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Watchlist;

namespace Mobile.Domain.Blotter.Filter.Update
{
    [Export(typeof(IBlotterFilterAutoUpdateDaemon))]
    public class BlotterFilterAutoUpdateDaemon : ReadyStatusProviderBase, IBlotterFilterAutoUpdateDaemon
    {
        private readonly ILoginableLinkedAccountRepository _accountRepository;
        private readonly IAllWatchlistSymbolRepository _allWatchlistSymbolRepository;
        private readonly IBlotterFilterPartialUpdateService _blotterFilterPartialUpdateService;
        private readonly IBlotterItemRepository _blotterItemRepository;
        private readonly IBlotterFilterRepository _filterRepository;
        private readonly IUpdateAccountsInBlotterFilterService _updateAccountsInBlotterFilterService;
        private readonly ISingularAsyncOperation _updateFilterOperation;
        private readonly IUpdateSymbolsInBlotterFilterService _updateSymbolsInBlotterFilterService;
        /// <summary>
        /// Set by watchlist changes and cleared only after a fully successful pass has refreshed
        /// the blotter items.
        /// </summary>
        private bool _shouldRefreshItems;

        public BlotterFilterAutoUpdateDaemon(
            IBlotterFilterRepository filterRepository,
            ILoginableLinkedAccountRepository accountRepository,
            IUpdateSymbolsInBlotterFilterService updateSymbolsInBlotterFilterService,
            IUpdateAccountsInBlotterFilterService updateAccountsInBlotterFilterService,
            IBlotterFilterPartialUpdateService blotterFilterPartialUpdateService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            IAllWatchlistSymbolRepository allWatchlistSymbolRepository,
            IBlotterItemRepository blotterItemRepository)
            : base(ThreadKind.Background)
        {
            _filterRepository = filterRepository;
            _accountRepository = accountRepository;
            _updateSymbolsInBlotterFilterService = updateSymbolsInBlotterFilterService;
            _updateAccountsInBlotterFilterService = updateAccountsInBlotterFilterService;
            _blotterFilterPartialUpdateService = blotterFilterPartialUpdateService;
            _allWatchlistSymbolRepository = allWatchlistSymbolRepository;
            _blotterItemRepository = blotterItemRepository;
            // Created before the handlers are attached, because every handler and the first pass
            // below call Start on it.
            _updateFilterOperation = singularAsyncOperationFactory.Create(nameof(_updateFilterOperation), UpdateFilter);

            _filterRepository.IsReadyChanged += RestartUpdateFilter;
            _filterRepository.FilterInitialized += RestartUpdateFilter;
            _blotterFilterPartialUpdateService.IsReadyChanged += RestartUpdateFilter;
            _accountRepository.IsReadyChanged += RestartUpdateFilter;
            _accountRepository.Accounts.Changed += RestartUpdateFilter;
            _allWatchlistSymbolRepository.Changed += RestartUpdateAndRequestItemsRefresh;

            // Starts a first pass right away, so the filter is reconciled even if no event fires
            // after construction.
            RestartUpdateFilter();
        }

        private void RestartUpdateFilter()
        {
            _updateFilterOperation.Start();
        }

        private void RestartUpdateAndRequestItemsRefresh()
        {
            // The flag is set even when not ready; the pass started here (or a later one) refreshes
            // the items once it succeeds.
            _shouldRefreshItems = true;
            _updateFilterOperation.Start();
        }

        private async Task UpdateFilter(IPublicCancellationToken cancellationToken)
        {
            // If any dependency is not ready the pass ends as not ready; a later IsReadyChanged
            // event from that dependency starts a new pass.
            if (_filterRepository.IsNotReady() || _accountRepository.IsNotReady() || _blotterFilterPartialUpdateService.IsNotReady())
            {
                IsReady = false;
                return;
            }

            // Symbols go first, and the account update runs only if the symbol update returned
            // true; either failure leaves IsReady false and the refresh flag untouched.
            if (!await _updateSymbolsInBlotterFilterService.UpdateSymbolsAsync(cancellationToken))
            {
                IsReady = false;
                return;
            }

            if (!await _updateAccountsInBlotterFilterService.UpdateAccountsAsync(cancellationToken))
            {
                IsReady = false;
                return;
            }

            // IsReady becomes true only when both updates returned true, and only then is a
            // pending item refresh done.
            IsReady = true;

            if (_shouldRefreshItems)
            {
                _blotterItemRepository.Refresh();
                _shouldRefreshItems = false;
            }
        }

        public void Dispose()
        {
            // Must mirror the constructor's subscriptions one for one; a handler left attached
            // would keep calling Start on the operation after it is disposed.
            _filterRepository.IsReadyChanged -= RestartUpdateFilter;
            _filterRepository.FilterInitialized -= RestartUpdateFilter;
            _blotterFilterPartialUpdateService.IsReadyChanged -= RestartUpdateFilter;
            _accountRepository.IsReadyChanged -= RestartUpdateFilter;
            _accountRepository.Accounts.Changed -= RestartUpdateFilter;
            _allWatchlistSymbolRepository.Changed -= RestartUpdateAndRequestItemsRefresh;
            _updateFilterOperation.Dispose();
        }
    }
}
