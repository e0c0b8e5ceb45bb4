/*
 * Keeps a list of depth rows for one symbol in step with that symbol's ask and bid depth models.
 * Four events (update and clear on each side) all run Refresh. Refresh copies both sides, has the
 * size service bring the row list to the wanted length, then has the update service write both
 * copies into the rows. The view binds to Items, a UI thread wrapper over the private list.
 * Dispose unhooks the events first, then releases the wrapper, the rows and the list.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    /// <summary>
    /// Follows the ask and bid depth of one symbol. On every update (main thread), the table is
    /// resized (to the fixed length, or to the deeper side) and each row is refilled; a cleared
    /// side hides its parts. The rows are shown through a UI thread copy.
    /// </summary>
    public sealed class MarketDepthItemsCollectionViewModel : ViewModel, IMarketDepthItemsCollectionViewModel
    {
        private readonly ISymbol _symbol;
        /// <summary>
        /// Null means the row count follows the deeper side; a value pins the row count whatever
        /// the depth holds.
        /// </summary>
        private readonly int? _fixedLength;
        private readonly IMarketDepthModel _askDepth;
        private readonly IMarketDepthModel _bidDepth;
        private readonly IMarketDepthCollectionSizeAdjustService _sizeAdjustService;
        private readonly IMarketDepthCollectionUpdateService _updateService;
        private readonly FastObservableCollection<IMarketDepthItemViewModel> _items = new();

        public MarketDepthItemsCollectionViewModel(
            ISymbol symbol,
            int? fixedLength,
            IMarketDepthRepository marketDepthRepository,
            IMarketDepthCollectionSizeAdjustService sizeAdjustService,
            IMarketDepthCollectionUpdateService updateService,
            IUIThreadDispatcher uiThreadDispatcher)
        {
            _symbol = symbol;
            _fixedLength = fixedLength;
            _sizeAdjustService = sizeAdjustService;
            _updateService = updateService;
            _askDepth = marketDepthRepository.GetMarketDepthForSymbol(symbol, MarketDepthQuoteType.Ask);
            _bidDepth = marketDepthRepository.GetMarketDepthForSymbol(symbol, MarketDepthQuoteType.Bid);

            Items = new UIThreadCollection<IMarketDepthItemViewModel>(uiThreadDispatcher, _items);

            _askDepth.MarketDepthUpdated += Refresh;
            _askDepth.MarketDepthCleared += Refresh;
            _bidDepth.MarketDepthUpdated += Refresh;
            _bidDepth.MarketDepthCleared += Refresh;

            Refresh();
        }

        public UIThreadCollection<IMarketDepthItemViewModel> Items { get; }

        private void Refresh()
        {
            // ToList copies each side into a new list, so the services work on lists that cannot
            // change under them. A null side becomes an empty list, so a cleared side counts as
            // zero levels.
            IReadOnlyList<IMarketDepthItemModel> askItems = _askDepth.MarketDepthItems?.ToList() ?? new List<IMarketDepthItemModel>();
            IReadOnlyList<IMarketDepthItemModel> bidItems = _bidDepth.MarketDepthItems?.ToList() ?? new List<IMarketDepthItemModel>();

            // Example: 5 asks and 3 bids with no fixed length give 5 rows; with a fixed length of
            // 10 there are 10 rows, even when both sides are empty.
            var desiredLength = _fixedLength ?? System.Math.Max(askItems.Count, bidItems.Count);
            _sizeAdjustService.AdjustCollectionCapacity(_symbol, _items, desiredLength);
            // Resizing comes first, so this step works on a list already at the wanted length.
            _updateService.RefreshCollectionWithNewData(_items, askItems, bidItems);
        }

        public override void Dispose()
        {
            // Unhooking before the rows are disposed means later depth events no longer reach
            // Refresh on this instance.
            _askDepth.MarketDepthUpdated -= Refresh;
            _askDepth.MarketDepthCleared -= Refresh;
            _bidDepth.MarketDepthUpdated -= Refresh;
            _bidDepth.MarketDepthCleared -= Refresh;

            Items.Dispose();
            _items.DisposeAll();
            _items.Clear();

            base.Dispose();
        }
    }
}
