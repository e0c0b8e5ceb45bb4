/*
 * Price limit for a stop loss on a market order. The minimum distance source is the stop loss
 * factory's market-order one, and the base price is the symbol's stop loss base price for the
 * side, or null when there is none.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

namespace Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

public class StopLossMarketOrderPriceLimitValueSource : PriceLimitValueSourceBase
{
    public StopLossMarketOrderPriceLimitValueSource(IStopLossMinDistanceValueSourceFactory minDistanceValueSourceFactory,
        ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext)
        : base(minDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext, tradeSideContext), symbolContext, tradeSideContext)
    {
    }

    protected override bool IsBelowBasePriceForBuy => true;

    protected override decimal? GetBasePrice(ISymbol symbol, TradeSide tradeSide)
    {
        return symbol.GetStopLossBasePrice(tradeSide)?.Value;
    }
}
