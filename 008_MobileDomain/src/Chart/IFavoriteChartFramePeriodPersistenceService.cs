/*
 * Keeps the collection of favourite chart frame periods and adds or removes one at a time.
 */
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Chart;

public interface IFavoriteChartFramePeriodPersistenceService
{
    IRepositoryItems<ChartFramePeriod> Items { get; }

    void AddFavorite(ChartFramePeriod chartFramePeriod);

    void RemoveFavorite(ChartFramePeriod chartFramePeriod);
}
