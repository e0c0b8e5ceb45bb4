/*
 * Three singular operations share one item collection. LoadNewestAsync clears it and fetches the
 * page ending now, LoadMoreAsync fetches the page ending just before the oldest held item, and
 * LoadUpdatesAsync fetches from just after the newest held item up to now. Every fetch goes
 * through RequestAsync and every result through Merge. Readiness changes of the connection or the
 * account, and filter events, restart the newest load, which first cancels the other two. IsReady
 * turns true only after a newest page has loaded, and until then the public request methods do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Time;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Blotter.Translators;

namespace Mobile.Infrastructure.Blotter.Items {
    /// <summary>
    /// The activity feed, newest first: the newest page once the connection, the account and the
    /// filter are ready, older pages on request, and newer items on request. Items of the filter's
    /// excluded kinds are not asked for. After a reconnect while items are held, HasUpdates turns
    /// true, since items may have come meanwhile.
    /// </summary>
    [Export(InstanceKind.Single, typeof(IBlotterItemRepository))]
    public class BlotterItemRepository : ReadyStatusProviderBase, IBlotterItemRepository, IIsReadyChangedListener, IDisposable {
        /// <summary>
        /// The largest number of rows any single request asks for; newest, older and update loads
        /// all use it.
        /// </summary>
        private const int PageSize = 30;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterItemRepository));

        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly IBlotterFilterRepository _blotterFilterRepository;
        private readonly IBlotterTranslatorsMap _blotterTranslatorsMap;
        private readonly IProtoBlotterItemTranslator _protoBlotterItemTranslator;
        private readonly IAddNewBlotterItemsService _addNewBlotterItemsService;
        /// <summary>
        /// LoadMoreAsync treats the last item as the oldest and LoadUpdatesAsync treats the first
        /// as the newest, so Merge has to keep newest-first order.
        /// </summary>
        private readonly IRepositoryItemsCollection<IBlotterItem> _items;
        private readonly VariableValueSource<bool> _hasUpdates = new VariableValueSource<bool>();
        private readonly VariableValueSource<bool> _hasMoreHistory = new VariableValueSource<bool>();
        private readonly ISingularAsyncOperation _loadNewestOperation;
        private readonly ISingularAsyncOperation _loadMoreOperation;
        private readonly ISingularAsyncOperation _loadUpdatesOperation;
        private bool _isLoading;
        /// <summary>
        /// True only while LoadMoreAsync's request is in flight, which stops RequestMoreHistory
        /// from starting a second older-page load meanwhile.
        /// </summary>
        private bool _isLoadingMore;

        public BlotterItemRepository(ICIdCommunicator cIdCommunicator, ICurrentTraderAccountProvider currentTraderAccountProvider,
            IBlotterFilterRepository blotterFilterRepository, IBlotterTranslatorsMap blotterTranslatorsMap,
            IProtoBlotterItemTranslator protoBlotterItemTranslator, IAddNewBlotterItemsService addNewBlotterItemsService,
            IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory, ISingularAsyncOperationFactory singularAsyncOperationFactory) {
            // Construction, the newest load and Dispose assert the main thread, and the collection
            // and flags are read without locks on that basis.
            ThreadAssert.IsMain();
            _cIdCommunicator = cIdCommunicator;
            _currentTraderAccountProvider = currentTraderAccountProvider;
            _blotterFilterRepository = blotterFilterRepository;
            _blotterTranslatorsMap = blotterTranslatorsMap;
            _protoBlotterItemTranslator = protoBlotterItemTranslator;
            _addNewBlotterItemsService = addNewBlotterItemsService;
            _items = repositoryItemsCollectionFactory.Create<IBlotterItem>();
            _loadNewestOperation = singularAsyncOperationFactory.Create(nameof(BlotterItemRepository), LoadNewestAsync);
            _loadMoreOperation = singularAsyncOperationFactory.Create(nameof(BlotterItemRepository) + ".More", LoadMoreAsync);
            _loadUpdatesOperation = singularAsyncOperationFactory.Create(nameof(BlotterItemRepository) + ".Updates", LoadUpdatesAsync);

            // Listeners are attached before the first load starts. If the connection, the account
            // or the filter is not ready yet, that load returns early and leaves IsReady false
            // until a later event restarts it.
            _cIdCommunicator.IsReadyChangedEvent.AddListener(this);
            _currentTraderAccountProvider.IsReadyChangedEvent.AddListener(this);
            _blotterFilterRepository.FilterUpdated += Refresh;
            _blotterFilterRepository.FilterInitialized += Refresh;
            _loadNewestOperation.Start();
        }

        public IRepositoryItems<IBlotterItem> Items => _items;
        public IValueSource<bool> HasUpdates => _hasUpdates;
        public IValueSource<bool> HasMoreHistory => _hasMoreHistory;

        /// <summary>
        /// Raises IsLoadingChanged only on a real change; it covers just the newest-page load, not
        /// older pages or updates.
        /// </summary>
        public bool IsLoading {
            get => _isLoading;
            private set {
                if (_isLoading == value) {
                    return;
                }
                _isLoading = value;
                IsLoadingChanged.Raise();
            }
        }

        public event Action? IsLoadingChanged;

        public void RequestUpdates() {
            if (IsReady) {
                _loadUpdatesOperation.Start();
            }
        }

        public void RequestMoreHistory() {
            // Needs a loaded feed, a server report that older items exist, and no older-page
            // request already running.
            if (IsReady && _hasMoreHistory.Value && !_isLoadingMore) {
                _loadMoreOperation.Start();
            }
        }

        public void Refresh() {
            _loadNewestOperation.Start();
        }

        public void OnIsReadyChanged(IReadyStatusProvider sender) {
            // When the connection itself drops while items are held, HasUpdates turns true. The
            // reload started next clears the items, and a later successful newest load sets
            // HasUpdates back to false.
            if (sender == _cIdCommunicator && _cIdCommunicator.IsNotReady() && _items.Count > 0) {
                _hasUpdates.SetValue(true);
            }
            _loadNewestOperation.Start();
        }

        /// <summary>
        /// All four conditions must hold, and RequestAsync relies on them when it dereferences the
        /// filter and the current account.
        /// </summary>
        private bool CanLoad => _cIdCommunicator.IsReady && _currentTraderAccountProvider.IsReady
            && _currentTraderAccountProvider.CurrentTraderAccount != null && _blotterFilterRepository.Filter != null;

        private async Task LoadNewestAsync(IPublicCancellationToken token) {
            ThreadAssert.IsMain();
            // The other two loads are canceled first so their results cannot merge into the list
            // that is about to be replaced.
            _loadMoreOperation.Cancel();
            _loadUpdatesOperation.Cancel();
            // Readiness, the items and the older-history flag are reset even when loading cannot
            // proceed, so a lost connection or account leaves an empty, not-ready feed.
            IsReady = false;
            _items.Clear();
            _hasMoreHistory.SetValue(false);
            if (!CanLoad) {
                return;
            }

            IsLoading = true;
            try {
                // The window runs from timestamp 0 to now in Unix milliseconds, and the reply of
                // at most PageSize rows becomes the first page.
                var page = await RequestAsync(0, DateTime.UtcNow.GetTotalMillisecondsFrom1970(), token);
                // A failed or canceled request leaves IsReady false and the list empty, while the
                // finally block still clears IsLoading.
                if (page == null || token.IsCanceled) {
                    return;
                }
                _hasUpdates.SetValue(false);
                _hasMoreHistory.SetValue(page.Value.HasMore);
                Merge(page.Value.Items);
                IsReady = true;
            }
            finally {
                IsLoading = false;
            }
        }

        private async Task LoadMoreAsync(IPublicCancellationToken token) {
            // The last item is the oldest held one; with nothing held there is nothing to page
            // back from.
            var oldest = _items.LastOrDefault();
            if (oldest == null) {
                return;
            }
            _isLoadingMore = true;
            // The window ends 1 ms before the oldest item so that item is not fetched again; for
            // example, an oldest item at 1000 ms gives a request from 0 to 999.
            var page = await RequestAsync(0, oldest.UtcItemTime.GetTotalMillisecondsFrom1970() - 1, token);
            _isLoadingMore = false;
            if (page == null || token.IsCanceled) {
                return;
            }
            _hasMoreHistory.SetValue(page.Value.HasMore);
            Merge(page.Value.Items);
        }

        private async Task LoadUpdatesAsync(IPublicCancellationToken token) {
            var newest = _items.FirstOrDefault();
            // The window starts 1 ms after the newest item, so a newest item at 5000 ms gives a
            // request from 5001 to now; with nothing held it asks from 0.
            var from = newest == null ? 0 : newest.UtcItemTime.GetTotalMillisecondsFrom1970() + 1;
            var page = await RequestAsync(from, DateTime.UtcNow.GetTotalMillisecondsFrom1970(), token);
            if (page == null || token.IsCanceled) {
                return;
            }
            _hasUpdates.SetValue(false);
            Merge(page.Value.Items);
        }

        /// <summary>
        /// Merged items replace the held ones in feed order; an item whose id is held already
        /// replaces the held one.
        /// </summary>
        private void Merge(IBlotterItem[] newItems) {
            // An empty page leaves the list untouched.
            if (newItems.Length == 0) {
                return;
            }
            // Only non-null ids take part in replacement, so held items with a null id are always
            // kept.
            var newIds = newItems.Where(i => i.DynamicAndNotUniqueId != null).Select(i => i.DynamicAndNotUniqueId).ToHashSet();
            var kept = _items.Where(i => i.DynamicAndNotUniqueId == null || !newIds.Contains(i.DynamicAndNotUniqueId)).ToArray();
            // Ordering is left to MergeAndSort, and the collection is then cleared and refilled
            // with its result.
            var merged = _addNewBlotterItemsService.MergeAndSort(kept, newItems);
            _items.Clear();
            _items.AddRange(merged);
        }

        private async Task<(IBlotterItem[] Items, bool HasMore)?> RequestAsync(long fromTimestamp, long toTimestamp, IPublicCancellationToken token) {
            // NotNull relies on the filter having been present when CanLoad was checked before the
            // load began.
            var filter = _blotterFilterRepository.Filter.NotNull();
            var request = new ProtoBlotterItemListReq {
                FromTimestamp = fromTimestamp,
                ToTimestamp = toTimestamp,
                MaxRows = PageSize,
                BrokerNameForSignalData = _currentTraderAccountProvider.CurrentTraderAccount.NotNull().BrokerName
            };
            // The wanted types are all enum values minus the filter's excluded ones, and the
            // translators map turns them into protocol types.
            var wantedTypes = Enum.GetValues<BlotterItemType>().Except(filter.ExcludedTypes);
            request.ItemType.AddRange(_blotterTranslatorsMap.ToProtoTypes(wantedTypes));

            var result = await _cIdCommunicator.SendRequestAsTask<ProtoBlotterItemListRes>(request, token);
            // A failed request is logged and returned as null, which all three loads treat as a
            // reason to change nothing.
            if (!result.Succeed) {
                _logger.Info("Blotter item list request failed");
                return null;
            }
            // The translation step receives the same token, so a cancel also stops it.
            var items = await _protoBlotterItemTranslator.TranslateAsync(result.Response!.Item.ToArray(), token);
            return (items, result.Response.HasMore);
        }

        public void Dispose() {
            ThreadAssert.IsMain();
            // Detaches from the same three sources the constructor joined and disposes all three
            // operations.
            _cIdCommunicator.IsReadyChangedEvent.RemoveListener(this);
            _currentTraderAccountProvider.IsReadyChangedEvent.RemoveListener(this);
            _blotterFilterRepository.FilterUpdated -= Refresh;
            _blotterFilterRepository.FilterInitialized -= Refresh;
            _loadNewestOperation.Dispose();
            _loadMoreOperation.Dispose();
            _loadUpdatesOperation.Dispose();
        }
    }
}
