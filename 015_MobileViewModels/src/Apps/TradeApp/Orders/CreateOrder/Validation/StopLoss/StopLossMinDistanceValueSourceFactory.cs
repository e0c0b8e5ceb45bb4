/*
 * Builds per-dependency value sources for the smallest stop loss distance on an order ticket. Each
 * one is a new ProtectionMinDistanceValueSource that reads the symbol's MinStopLossDistance and
 * its stop loss base price for the current trade side. The market and pending variants pass the
 * same two selectors and differ only in the entry price context, which is null for a market order.
 * Each call returns a fresh source owned by the caller; SymbolStopLossValidator disposes the ones
 * it receives.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

/// <summary>
/// Minimum stop loss distance in pips: symbol.MinStopLossDistance measured at the base price.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IStopLossMinDistanceValueSourceFactory))]
public class StopLossMinDistanceValueSourceFactory : IStopLossMinDistanceValueSourceFactory
{
    /// <summary>
    /// Shared by every value source this singleton creates.
    /// </summary>
    private readonly IDistanceCalculationService _distanceCalculationService;

    public StopLossMinDistanceValueSourceFactory(IDistanceCalculationService distanceCalculationService)
    {
        _distanceCalculationService = distanceCalculationService;
    }

    public IValueSourcePerDependency<decimal?> CreateValueSourceForMarketOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext)
    {
        return new ProtectionMinDistanceValueSource(_distanceCalculationService, symbolContext, tradeSideContext, null,
            symbol => symbol.MinStopLossDistance, (symbol, tradeSide) => symbol.GetStopLossBasePrice(tradeSide));
    }

    public IValueSourcePerDependency<decimal?> CreateValueSourceForPendingOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext)
    {
        return new ProtectionMinDistanceValueSource(_distanceCalculationService, symbolContext, tradeSideContext, entryPriceContext,
            symbol => symbol.MinStopLossDistance, (symbol, tradeSide) => symbol.GetStopLossBasePrice(tradeSide));
    }
}
