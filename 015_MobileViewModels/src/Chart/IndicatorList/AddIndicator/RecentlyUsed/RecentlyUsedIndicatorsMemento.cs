/*
 * Holds the stored list of recently used indicator entries. Its map writes the list as a
 * collection under the key IndicatorParams, and a new instance starts with an empty list.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;

public class RecentlyUsedIndicatorsMemento
{
    public List<RecentlyUsedIndicatorParamsMemento> IndicatorParams { get; set; } = new();
}

public class RecentlyUsedIndicatorsMementoMap : ClassMap<RecentlyUsedIndicatorsMemento>
{
    public RecentlyUsedIndicatorsMementoMap()
    {
        MapAsCollection(
            "IndicatorParams",
            m => m.IndicatorParams,
            (m, value) => m.IndicatorParams = value);
    }
}
