/*
 * Map for CreateOrderMarketRangeViewModelMemento that reuses the generic market range mapping
 * unchanged.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class
    CreateOrderMarketRangeViewModelMementoMap : MarketRangeViewModelMementoMap<CreateOrderMarketRangeViewModelMemento>
{
}
