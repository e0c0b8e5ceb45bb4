/*
 * Writes ask and bid depth levels into an existing list of rows. The collection view model calls
 * it after resizing and passes copies of both sides.
 */
using Core.Container;
using Mobile.Domain.Symbols.MarketDepth;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services
{
    public interface IMarketDepthCollectionUpdateService
    {
        void RefreshCollectionWithNewData( IReadOnlyList<IMarketDepthItemViewModel> marketDepthItemsCollection, IReadOnlyList<IMarketDepthItemModel> askMarketDepthItems, IReadOnlyList<IMarketDepthItemModel> bidMarketDepthItems);
    }
}
