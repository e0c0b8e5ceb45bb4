/*
 * Creates guaranteed-stop-loss price limit sources in a market-order or a pending-order variant.
 * Both variants share the injected minimum-distance factory, and only the pending variant also
 * takes an entry price context. Nothing is cached, so each call yields a separate source.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

namespace Mobile.ViewModels.Controls.Protections.Validation.Price;

[Export(InstanceKind.PerDependency, typeof(IGslPriceLimitValueSourceFactory))]
public class GslPriceLimitValueSourceFactory : IGslPriceLimitValueSourceFactory
{
    private readonly IGuaranteedStopLossMinDistanceValueSourceFactory _guaranteedStopLossMinDistanceValueSourceFactory;

    public GslPriceLimitValueSourceFactory(IGuaranteedStopLossMinDistanceValueSourceFactory guaranteedStopLossMinDistanceValueSourceFactory)
    {
        _guaranteedStopLossMinDistanceValueSourceFactory = guaranteedStopLossMinDistanceValueSourceFactory;
    }

    /// <summary>
    /// Builds a new source from the symbol and trade-side contexts plus the shared minimum-distance
    /// factory. Each caller therefore holds its own instance.
    /// </summary>
    public PriceLimitValueSource.IPriceLimitValueSource CreateForMarketOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext)
    {
        return new GuaranteedStopLossMarketOrderPriceLimitValueSource(_guaranteedStopLossMinDistanceValueSourceFactory,
                                                                      symbolContext,
                                                                      tradeSideContext);
    }

    /// <summary>
    /// Takes the same inputs as the market variant plus an entry price context, which is passed
    /// straight to the pending-order source.
    /// </summary>
    public PriceLimitValueSource.IPriceLimitValueSource CreateForPendingOrder(ISymbolContext symbolContext,
                                                                              IContext<TradeSide> tradeSideContext,
                                                                              IEntryPriceContext entryPriceContext)
    {
        return new GuaranteedStopLossPendingOrderPriceLimitValueSource(_guaranteedStopLossMinDistanceValueSourceFactory,
                                                                       symbolContext,
                                                                       tradeSideContext,
                                                                       entryPriceContext);
    }
}
