/*
 * Creates ordinary stop-loss price limit sources, choosing between a market-order and a
 * pending-order variant. Both variants are built with the same injected minimum-distance factory,
 * and only the pending variant needs an entry price context. No instance is reused between calls.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

namespace Mobile.ViewModels.Controls.Protections.Validation.Price;

[Export(InstanceKind.PerDependency, typeof(IStopLossPriceLimitValueSourceFactory))]
public class StopLossPriceLimitValueSourceFactory : IStopLossPriceLimitValueSourceFactory
{
    private readonly IStopLossMinDistanceValueSourceFactory _stopLossMinDistanceValueSourceFactory;

    public StopLossPriceLimitValueSourceFactory(IStopLossMinDistanceValueSourceFactory stopLossMinDistanceValueSourceFactory)
    {
        _stopLossMinDistanceValueSourceFactory = stopLossMinDistanceValueSourceFactory;
    }

    /// <summary>
    /// Builds the market-order source from the symbol and trade-side contexts. A new object is
    /// returned each time, so each caller keeps its own.
    /// </summary>
    public PriceLimitValueSource.IPriceLimitValueSource CreateForMarketOrder(ISymbolContext symbolContext,
                                                                             IContext<TradeSide> tradeSideContext)
    {
        return new StopLossMarketOrderPriceLimitValueSource(_stopLossMinDistanceValueSourceFactory,
                                                            symbolContext,
                                                            tradeSideContext);
    }

    /// <summary>
    /// Same as the market variant, except that the entry price context is also forwarded to the
    /// pending-order source.
    /// </summary>
    public PriceLimitValueSource.IPriceLimitValueSource CreateForPendingOrder(ISymbolContext symbolContext,
                                                                              IContext<TradeSide> tradeSideContext,
                                                                              IEntryPriceContext entryPriceContext)
    {
        return new StopLossPendingOrderPriceLimitValueSource(_stopLossMinDistanceValueSourceFactory,
                                                             symbolContext,
                                                             tradeSideContext,
                                                             entryPriceContext);
    }
}
