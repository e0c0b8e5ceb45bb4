/*
 * Builds per-dependency value sources for the smallest LanmeTor distance. Each one is a new
 * ProtectionMinDistanceValueSource given the symbol's MinLanmeTorDistance and its LanmeTor base
 * price for the trade side. The market variant passes a null entry price context and the pending
 * one the ticket's entry price context; otherwise they are the same. Each call returns a fresh
 * source that the caller must dispose.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

/// <summary>
/// Minimum take profit distance in pips: symbol.MinLanmeTorDistance measured at the base price.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ILanmeTorMinDistanceValueSourceFactory))]
public class LanmeTorMinDistanceValueSourceFactory : ILanmeTorMinDistanceValueSourceFactory
{
    /// <summary>
    /// Shared by every source this singleton creates.
    /// </summary>
    private readonly IDistanceCalculationService _distanceCalculationService;

    public LanmeTorMinDistanceValueSourceFactory(IDistanceCalculationService distanceCalculationService)
    {
        _distanceCalculationService = distanceCalculationService;
    }

    public IValueSourcePerDependency<decimal?> CreateValueSourceForMarketOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext)
    {
        return new ProtectionMinDistanceValueSource(_distanceCalculationService, symbolContext, tradeSideContext, null,
            symbol => symbol.MinLanmeTorDistance, (symbol, tradeSide) => symbol.GetLanmeTorBasePrice(tradeSide));
    }

    public IValueSourcePerDependency<decimal?> CreateValueSourceForPendingOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext)
    {
        return new ProtectionMinDistanceValueSource(_distanceCalculationService, symbolContext, tradeSideContext, entryPriceContext,
            symbol => symbol.MinLanmeTorDistance, (symbol, tradeSide) => symbol.GetLanmeTorBasePrice(tradeSide));
    }
}
