/*
 * Creates a nullable current-distance value for an order from its symbol, trade side, price and an
 * optional stop trigger method.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Orders;

public interface IOrderValuesFactory
{
    IValueSourcePerDependency<decimal?> CreateCurrentDistanceValue(ISymbol symbol, TradeSide orderTradeSide, decimal price, OrderTriggerMethod? stopTriggerMethod);
}
