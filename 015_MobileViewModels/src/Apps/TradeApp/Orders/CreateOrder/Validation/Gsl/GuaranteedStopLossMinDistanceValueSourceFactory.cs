/*
 * Builds value sources for the minimum guaranteed stop loss distance. The market and pending
 * variants differ only in the entry price context. Both read the symbol's minimum guaranteed
 * distance, measure from the symbol's stop loss base price for the current side, and share the
 * injected distance calculation service.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;

/// <summary>
/// Minimum guaranteed stop loss distance in pips: symbol.MinGuaranteedStopLossDistance measured at the base price.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IGuaranteedStopLossMinDistanceValueSourceFactory))]
public class GuaranteedStopLossMinDistanceValueSourceFactory : IGuaranteedStopLossMinDistanceValueSourceFactory
{
    private readonly IDistanceCalculationService _distanceCalculationService;

    public GuaranteedStopLossMinDistanceValueSourceFactory(IDistanceCalculationService distanceCalculationService)
    {
        _distanceCalculationService = distanceCalculationService;
    }

    public IValueSourcePerDependency<decimal?> CreateValueSourceForMarketOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext)
    {
        // Null stands in for the entry price context; it is the only argument that differs from
        // the pending variant.
        return new ProtectionMinDistanceValueSource(_distanceCalculationService, symbolContext, tradeSideContext, null,
            symbol => symbol.MinGuaranteedStopLossDistance, (symbol, tradeSide) => symbol.GetStopLossBasePrice(tradeSide));
    }

    public IValueSourcePerDependency<decimal?> CreateValueSourceForPendingOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext)
    {
        // Each call returns a new value source bound to the contexts passed in.
        return new ProtectionMinDistanceValueSource(_distanceCalculationService, symbolContext, tradeSideContext, entryPriceContext,
            symbol => symbol.MinGuaranteedStopLossDistance, (symbol, tradeSide) => symbol.GetStopLossBasePrice(tradeSide));
    }
}
