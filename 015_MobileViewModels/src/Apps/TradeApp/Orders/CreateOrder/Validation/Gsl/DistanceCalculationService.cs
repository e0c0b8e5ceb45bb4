/*
 * Turns a distance of a given type, measured at a quote, into pips. It builds a distance object
 * through the factory and reads its pip value, keeping no state between calls.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Distances;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;

[Export(typeof(IDistanceCalculationService))]
public class DistanceCalculationService : IDistanceCalculationService
{
    private readonly IDistanceFactory _distanceFactory;

    public DistanceCalculationService(IDistanceFactory distanceFactory)
    {
        _distanceFactory = distanceFactory;
    }

    public decimal CalculationDistanceInPips(SymbolDistanceType distanceType, decimal distance, Quote price)
    {
        return _distanceFactory.CreateDistance(distanceType, distance, price).ValueInPips;
    }
}
