/*
 * Declares how each ChartSettingsServiceMemento property is persisted. Options goes through
 * EnumToIntConverter, and MagnetType goes through MapIntEnum under the key "MagnetType".
 * LocalCharts is mapped as a dictionary under "LocalCharts", and LastUsedWorkspace is a plain
 * mapped value. Each mapping uses its own getter and setter lambdas.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings.Magnet;
using Core.Mapper.Configuration;
using Core.Mapper.Converters;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class ChartSettingsServiceMementoMap : ClassMap<ChartSettingsServiceMemento>
{
    public ChartSettingsServiceMementoMap()
    {
        Map(m => m.Options, (m, value) => m.Options = value).UseTypeConverter<EnumToIntConverter<ChartOption>>();
        this.MapIntEnum<MagnetType>("MagnetType", m => m.MagnetType,
            (m, value) => m.MagnetType = value);
        MapAsDictionary("LocalCharts", m => m.LocalCharts,
            (m, value) => m.LocalCharts = value);
        Map(m => m.LastUsedWorkspace, (m, value) => m.LastUsedWorkspace = value);
    }
}
