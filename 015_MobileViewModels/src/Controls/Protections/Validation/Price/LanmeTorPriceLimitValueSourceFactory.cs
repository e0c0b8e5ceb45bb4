/*
 * Creates LanmeTor price limit sources in a market-order or a pending-order variant. Both are
 * built on the same injected minimum-distance factory, and the pending variant additionally
 * receives an entry price context. Each call constructs a new source.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

namespace Mobile.ViewModels.Controls.Protections.Validation.Price;

[Export(InstanceKind.PerDependency, typeof(ILanmeTorPriceLimitValueSourceFactory))]
public class LanmeTorPriceLimitValueSourceFactory : ILanmeTorPriceLimitValueSourceFactory
{
    private readonly ILanmeTorMinDistanceValueSourceFactory _lanmeTorMinDistanceValueSourceFactory;

    public LanmeTorPriceLimitValueSourceFactory(ILanmeTorMinDistanceValueSourceFactory lanmeTorMinDistanceValueSourceFactory)
    {
        _lanmeTorMinDistanceValueSourceFactory = lanmeTorMinDistanceValueSourceFactory;
    }

    /// <summary>
    /// ModifyPositionLanmeTorViewModelValidatorFactory uses this variant. Every call builds a new
    /// source, and that validator disposes the source it receives.
    /// </summary>
    public PriceLimitValueSource.IPriceLimitValueSource CreateForMarketOrder(ISymbolContext symbolContext,
                                                                             IContext<TradeSide> tradeSideContext)
    {
        return new LanmeTorMarketOrderPriceLimitValueSource(_lanmeTorMinDistanceValueSourceFactory,
                                                              symbolContext,
                                                              tradeSideContext);
    }

    /// <summary>
    /// The entry price context is the only extra input, and it is handed unchanged to the
    /// pending-order source.
    /// </summary>
    public PriceLimitValueSource.IPriceLimitValueSource CreateForPendingOrder(ISymbolContext symbolContext,
                                                                              IContext<TradeSide> tradeSideContext,
                                                                              IEntryPriceContext entryPriceContext)
    {
        return new LanmeTorPendingOrderPriceLimitValueSource(_lanmeTorMinDistanceValueSourceFactory,
                                                               symbolContext,
                                                               tradeSideContext,
                                                               entryPriceContext);
    }
}
