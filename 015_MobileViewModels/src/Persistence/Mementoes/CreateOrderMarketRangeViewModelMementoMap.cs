using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Mementoes.Maps;

namespace Mobile.ViewModels.Persistence.Mementoes;

/// <summary>
/// Inherits every mapping from the generic market range map.
/// </summary>
public class
    CreateOrderMarketRangeViewModelMementoMap : MarketRangeViewModelMementoMap<CreateOrderMarketRangeViewModelMemento>
{
}
