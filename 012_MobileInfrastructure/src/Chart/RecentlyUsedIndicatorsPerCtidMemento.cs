/*
 * Declares the per-ctid wrapper for recently used indicator mementos and its map, both relying
 * entirely on their generic bases.
 */
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;

namespace Mobile.Infrastructure.Chart;

public class RecentlyUsedIndicatorsPerCtidMemento : PerCtidMementoBase<RecentlyUsedIndicatorsMemento>
{
}

public class RecentlyUsedIndicatorsPerCtidMementoMap : PerCtidMementoBaseMap<RecentlyUsedIndicatorsPerCtidMemento, RecentlyUsedIndicatorsMemento>
{
}
