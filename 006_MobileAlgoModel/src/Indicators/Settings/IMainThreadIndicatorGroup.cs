/*
 * Declares a sortable main-thread indicator group with an id, its indicators, a settable height
 * percentage and a main-group flag, plus adding, removing and re-sorting.
 */
using Mobile.Domain.Repositories.Collections;

namespace Mobile.AlgoModel.Indicators.Settings;

public interface IMainThreadIndicatorGroup : ISortOrder
{
    string Id { get; }

    IRepositoryItems<IMainThreadIndicatorSettings> Indicators { get; }

    decimal HeightPercentage { get; set; }

    bool IsMainGroup { get; }

    void UpdateSortOrder(int sortOrder);

    void AddIndicator(IMainThreadIndicatorSettings indicator);
    void RemoveIndicator(IMainThreadIndicatorSettings indicator);
}
