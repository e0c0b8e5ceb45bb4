/*
 * Creates price-limit value sources for stop-loss checks. Market orders need only the symbol and
 * trade-side contexts, while pending orders also take the entry price context.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

namespace Mobile.ViewModels.Controls.Protections.Validation.Price
{
    public interface IStopLossPriceLimitValueSourceFactory
    {
        IPriceLimitValueSource CreateForMarketOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext);
        IPriceLimitValueSource CreateForPendingOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext);        
    }
}
