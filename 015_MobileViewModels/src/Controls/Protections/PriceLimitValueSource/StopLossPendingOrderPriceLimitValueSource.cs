/*
 * Price limit for a stop loss on a pending order, measured from the entry price with the stop loss
 * factory's pending-order minimum distance. IsBelowBasePriceForBuy is true.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

namespace Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

public class StopLossPendingOrderPriceLimitValueSource : PendingOrderPriceLimitValueSourceBase
{
    public StopLossPendingOrderPriceLimitValueSource(IStopLossMinDistanceValueSourceFactory minDistanceValueSourceFactory,
        ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IEntryPriceContext entryPriceContext)
        : base(minDistanceValueSourceFactory.CreateValueSourceForPendingOrder(symbolContext, tradeSideContext, entryPriceContext),
               symbolContext, tradeSideContext, entryPriceContext)
    {
    }

    protected override bool IsBelowBasePriceForBuy => true;
}
