/*
 * Maps a recently used indicator entry for storage, its Name under the key Name and its Timestamp
 * under the key Timestamp.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;

public class RecentlyUsedIndicatorParamsMementoMap : ClassMap<RecentlyUsedIndicatorParamsMemento>
{
    public RecentlyUsedIndicatorParamsMementoMap()
    {
        Map(
            "Name",
            m => m.Name,
            (m, value) => m.Name = value);
        Map(
            "Timestamp",
            m => m.Timestamp,
            (m, value) => m.Timestamp = value);
    }
}
