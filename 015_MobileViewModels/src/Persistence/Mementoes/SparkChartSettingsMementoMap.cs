/*
 * Mapping for SparkChartSettingsMemento that persists its SparkChartPeriod under the key
 * "SparkChartPeriod", stored as an integer through EnumToIntConverter.
 */
using Core.Mapper.Configuration;
using Core.Mapper.Converters;
using Mobile.ViewModels.Settings;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class SparkChartSettingsMementoMap : ClassMap<SparkChartSettingsMemento>
    {
        public SparkChartSettingsMementoMap()
        {
            Map(
                "SparkChartPeriod",
                t => t.SparkChartPeriod,
                (t, value) => t.SparkChartPeriod = value
            ).UseTypeConverter<EnumToIntConverter<SparkChartPeriod>>();
        }
    }
}
