/*
 * Writes fresh ask and bid levels into the existing depth rows by index. Row i shows ask level i
 * and bid level i, and a side with fewer levels than rows is hidden on the extra rows. Each side's
 * volume factor is measured against that side's own largest volume, so ask and bid bars scale
 * independently. The number of rows is never changed here.
 */
using Core.Container;
using Mobile.Domain.Symbols.MarketDepth;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services
{
    [Export(InstanceKind.Singleton, typeof(IMarketDepthCollectionUpdateService))]
    public sealed class MarketDepthCollectionUpdateService : IMarketDepthCollectionUpdateService
    {
        public void RefreshCollectionWithNewData(
            IReadOnlyList<IMarketDepthItemViewModel> marketDepthItemsCollection,
            IReadOnlyList<IMarketDepthItemModel> askMarketDepthItems,
            IReadOnlyList<IMarketDepthItemModel> bidMarketDepthItems)
        {
            var maxAskVolume = GetMaxVolume(askMarketDepthItems);
            var maxBidVolume = GetMaxVolume(bidMarketDepthItems);
            // Loops over rows, not levels, so levels beyond the row count are ignored.
            for (var itemIndex = 0; itemIndex < marketDepthItemsCollection.Count; itemIndex++)
            {
                var item = marketDepthItemsCollection[itemIndex];
                UpdateDataOrHide(item.AskViewModel, askMarketDepthItems, itemIndex, maxAskVolume);
                UpdateDataOrHide(item.BidViewModel, bidMarketDepthItems, itemIndex, maxBidVolume);
            }
        }

        private static void UpdateDataOrHide(IMarketDepthItemPartViewModel itemPartToRefresh, IReadOnlyList<IMarketDepthItemModel> items, int itemIndex, decimal maxVolume)
        {
            if (items.Count > itemIndex)
            {
                var itemModel = items[itemIndex];
                // Volume as a fraction of the side's largest: 25 against a maximum of 100 gives
                // 0.25. A zero maximum gives 0 instead of dividing by zero.
                var volumeFactorValue = maxVolume != 0 ? itemModel.Volume / maxVolume : 0;
                itemPartToRefresh.Update(itemModel.Price, itemModel.Volume, volumeFactorValue);
            }
            else
            {
                // Rows past the end of this side's levels are hidden, not removed, so the
                // collection length stays as it was set elsewhere.
                itemPartToRefresh.Hide();
            }
        }

        private static decimal GetMaxVolume(IReadOnlyCollection<IMarketDepthItemModel> marketDepthItems)
        {
            // An empty side returns 0, since Max throws on an empty sequence; the zero then turns
            // every volume factor on that side to 0.
            if (marketDepthItems.Count == 0)
            {
                return 0;
            }

            return marketDepthItems.Max(model => model.Volume);
        }
    }
}
