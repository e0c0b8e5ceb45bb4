/*
 * Declares the per-ctid wrapper for favorite chart frame period mementos and its map, both adding
 * nothing to their generic bases.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Chart;

public class FavoriteChartFramePeriodsPerCtidMemento : PerCtidMementoBase<FavoriteChartFramePeriodsMemento>
{
}

public class FavoriteChartFramePeriodsPerCtidMementoMap : PerCtidMementoBaseMap<FavoriteChartFramePeriodsPerCtidMemento, FavoriteChartFramePeriodsMemento>
{
}
