/*
 * Closes the generic market-range map over QuickTradeMarketRangeMemento, inheriting its two
 * registrations unchanged.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class QuickTradeMarketRangeMementoMap : MarketRangeViewModelMementoMap<QuickTradeMarketRangeMemento>
    {
    }
}
