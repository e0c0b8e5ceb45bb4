using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;

/// <summary>
/// Converts a symbol's distance setting (points or percent of the price) into pips at a price.
/// </summary>
public interface IDistanceCalculationService
{
    decimal CalculationDistanceInPips(SymbolDistanceType distanceType, decimal distance, Quote price);
}
