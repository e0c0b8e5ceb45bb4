using Core.Container;
using Mobile.Domain.Chart.Settings;

namespace Mobile.Domain.Drawings.Magnet;

/// <summary>
/// New drawings take the magnet mode the user last chose for the chart, as saved in the chart
/// settings.
/// </summary>
[Export(typeof(IChartDefaultMagnetTypeProvider), InstanceKind.Transient)]
public sealed class ChartDefaultMagnetTypeProvider(IChartSettingsPersistenceService chartSettingsPersistenceService)
    : IChartDefaultMagnetTypeProvider
{
    public MagnetType MagnetType => chartSettingsPersistenceService.MagnetType;
}
