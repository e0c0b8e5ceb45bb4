/*
 * Supplies the minimum distance, in pips, for a market order on the current symbol and trade side.
 * It converts the symbol's minimum distance using a trade-side base price. It recalculates when
 * invalidated, and it yields null when no base price exists.
 */
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public class LanmeTorMarketOrderMinDistanceValueSource : ValueSourcePerDependency<decimal?>
{
    private readonly IDistanceCalculationService _distanceCalculationService;
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;

    /// <summary>
    /// Takes a QuoteType only so it fits a quote-change handler signature; the argument is ignored.
    /// </summary>
    private void Invalidate(QuoteType obj)
    {
        Invalidate();
    }

    protected override decimal? CalculateValue()
    {
        var symbol = _symbolContext.Value;
        var minLanmeTorDistance = symbol.MinLanmeTorDistance;
        // The base price depends on the trade side, so buy and sell can give different pip
        // distances.
        var basePrice = symbol.GetLanmeTorBasePrice(_tradeSideContext.Value);

        // Without a base price the result is null, and MinLanmeTorPipsValueValidator then
        // reports no error.
        if (basePrice is not { } bp)
        {
            return null;
        }

        // The symbol's DistanceType tells the service how to read minLanmeTorDistance before
        // converting it to pips.
        var minDistanceInPips =
            _distanceCalculationService.CalculationDistanceInPips(symbol.DistanceType, minLanmeTorDistance,
                basePrice.Value);
        return minDistanceInPips;
    }
}
