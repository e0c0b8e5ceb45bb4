using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Infrastructure.Chart.Complementers;
using Mobile.Infrastructure.Persistence;

namespace Mobile.Infrastructure.Chart;

/// <summary>
/// Charts stored on the device, by name: a loaded or new chart gets its missing sections and then the complementers in
/// their order.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartJsonLoader))]
public class ChartJsonLoader : IChartJsonLoader
{
    private readonly IChartsPersistenceService _chartsPersistenceService;
    private readonly IChartSettingsInitializer _chartSettingsInitializer;
    private readonly IChartJsonComplementer[] _complementers;

    public ChartJsonLoader(IChartsPersistenceService chartsPersistenceService, IChartSettingsInitializer chartSettingsInitializer,
        IChartJsonComplementer[] complementers)
    {
        _chartsPersistenceService = chartsPersistenceService;
        _chartSettingsInitializer = chartSettingsInitializer;
        _complementers = complementers.OrderBy(c => c.Order).ToArray();
    }

    /// <summary>
    /// Null when no chart of that name is stored.
    /// </summary>
    public async Task<ChartJson> LoadChart(string chartName, IPublicCancellationToken publicCancellationToken)
    {
        var chartJson = await _chartsPersistenceService.LoadChart(chartName);
        if (chartJson != null)
        {
            await Complete(chartJson, publicCancellationToken);
        }

        return chartJson;
    }

    public async Task<ChartJson> LoadOrCreateLocalChart(string chartName, IPublicCancellationToken publicCancellationToken)
    {
        var chartJson = await LoadChart(chartName, publicCancellationToken);
        if (chartJson != null)
        {
            return chartJson;
        }

        chartJson = await CreateNewChart(publicCancellationToken);
        await _chartsPersistenceService.SaveChart(chartName, chartJson);
        return chartJson;
    }

    public async Task<ChartJson> CreateNewChart(IPublicCancellationToken publicCancellationToken)
    {
        var chartJson = new ChartJson();
        await Complete(chartJson, publicCancellationToken);
        return chartJson;
    }

    private async Task Complete(ChartJson chartJson, IPublicCancellationToken publicCancellationToken)
    {
        await _chartSettingsInitializer.InitializeMissingJsonSections(chartJson, publicCancellationToken);
        foreach (var complementer in _complementers)
        {
            complementer.Complement(chartJson);
        }
    }
}
