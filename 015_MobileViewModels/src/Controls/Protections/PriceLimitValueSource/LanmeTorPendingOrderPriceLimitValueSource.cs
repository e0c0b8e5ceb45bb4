/*
 * Price limit for a LanmeTor on a pending order. The minimum distance source is the pending-order
 * one and the base price is the entry price. IsBelowBasePriceForBuy is false, as in the
 * market-order variant.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

public class LanmeTorPendingOrderPriceLimitValueSource : PendingOrderPriceLimitValueSourceBase
{
    public LanmeTorPendingOrderPriceLimitValueSource(ILanmeTorMinDistanceValueSourceFactory minDistanceValueSourceFactory,
        ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IEntryPriceContext entryPriceContext)
        : base(minDistanceValueSourceFactory.CreateValueSourceForPendingOrder(symbolContext, tradeSideContext, entryPriceContext),
               symbolContext, tradeSideContext, entryPriceContext)
    {
    }

    protected override bool IsBelowBasePriceForBuy => false;
}
