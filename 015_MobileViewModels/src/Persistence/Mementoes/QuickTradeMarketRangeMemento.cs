/*
 * Concrete quick-trade market-range memento that inherits both properties and the slippage default
 * of 5.
 */
namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class QuickTradeMarketRangeMemento : MarketRangeViewModelMemento
    {
    }
}
