/*
 * Market range memento for order creation that adds nothing to its base class.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class CreateOrderMarketRangeViewModelMemento : MarketRangeViewModelMemento
{
}
