/*
 * Maps the five filter fields that FollowerDetailsFilterSettingsMemento inherits. Period, SortBy
 * and SortingType pass through EnumToIntConverter for their own enum types, while FromDateUtc and
 * ToDateUtc are mapped as they are. Each Map call pairs a getter with a setter, so restoring a
 * memento assigns the stored values back through these lambdas.
 */
using Mobile.Domain;
using Mobile.Domain.Persistence;
using Core.Mapper.Configuration;
using Core.Mapper.Converters;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class FollowerDetailsFilterSettingsMementoMap : ClassMap<FollowerDetailsFilterSettingsMemento>
{
    public FollowerDetailsFilterSettingsMementoMap()
    {
        Map(m => m.Period, (m, value) => m.Period = value).UseTypeConverter<EnumToIntConverter<HistoryFilterPeriod>>();
        Map(m => m.SortBy, (m, value) => m.SortBy = value).UseTypeConverter<EnumToIntConverter<HistoryFilterSortByOptions>>();
        Map(m => m.SortingType, (m, value) => m.SortingType = value).UseTypeConverter<EnumToIntConverter<HistoryFilterSortingType>>();
        Map(m => m.FromDateUtc, (m, value) => m.FromDateUtc = value);
        Map(m => m.ToDateUtc, (m, value) => m.ToDateUtc = value);

    }
}
