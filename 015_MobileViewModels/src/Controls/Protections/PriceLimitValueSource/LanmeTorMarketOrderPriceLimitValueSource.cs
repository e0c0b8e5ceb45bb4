/*
 * Price limit for a LanmeTor on a market order, measured from the symbol's LanmeTor base price for
 * the trade side, or null when the symbol gives none. IsBelowBasePriceForBuy is false, the
 * opposite of the stop loss variants.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

public class LanmeTorMarketOrderPriceLimitValueSource : PriceLimitValueSourceBase
{
    public LanmeTorMarketOrderPriceLimitValueSource(ILanmeTorMinDistanceValueSourceFactory minDistanceValueSourceFactory,
        ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext)
        : base(minDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext, tradeSideContext), symbolContext, tradeSideContext)
    {
    }

    protected override bool IsBelowBasePriceForBuy => false;

    protected override decimal? GetBasePrice(ISymbol symbol, TradeSide tradeSide)
    {
        return symbol.GetLanmeTorBasePrice(tradeSide)?.Value;
    }
}
