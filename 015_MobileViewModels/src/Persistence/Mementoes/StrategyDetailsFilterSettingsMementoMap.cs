using Core.Mapper.Configuration;
using Core.Mapper.Converters;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Persistence.Mementoes;

/// <summary>
/// The strategy details history filter: the enums are stored as integers, the dates as they are.
/// </summary>
public class StrategyDetailsFilterSettingsMementoMap : ClassMap<StrategyDetailsFilterSettingsMemento>
{
    public StrategyDetailsFilterSettingsMementoMap()
    {
        Map(m => m.Period, (m, value) => m.Period = value).UseTypeConverter<EnumToIntConverter<HistoryFilterPeriod>>();
        Map(m => m.SortBy, (m, value) => m.SortBy = value).UseTypeConverter<EnumToIntConverter<HistoryFilterSortByOptions>>();
        Map(m => m.SortingType, (m, value) => m.SortingType = value).UseTypeConverter<EnumToIntConverter<HistoryFilterSortingType>>();
        Map(m => m.FromDateUtc, (m, value) => m.FromDateUtc = value);
        Map(m => m.ToDateUtc, (m, value) => m.ToDateUtc = value);
    }
}
