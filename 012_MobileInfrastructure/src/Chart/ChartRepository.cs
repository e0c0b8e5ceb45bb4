using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.JsonSerialization;
using Mobile.Domain.Repositories.Collections;
using Mobile.Infrastructure.Chart.Complementers;
using Mobile.Infrastructure.Persistence;

namespace Mobile.Infrastructure.Chart;

/// <summary>
/// The device's own chart (ready once it is loaded or created) and the charts of the selected workspace, loaded from
/// the server on request. Lives on the main thread.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartRepository))]
public sealed class ChartRepository : ReadyStatusProviderBase, IChartRepository
{
    public const string LocalChartName = "LocalChart";

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChartRepository));

    private readonly RepositoryItemsCollection<IChartJsonContext> _charts = new(ThreadKind.Main);
    private readonly IChartJsonContextFactory _chartJsonContextFactory;
    private readonly IChartJsonLoader _chartJsonLoader;
    private readonly Lazy<IChartsLoader> _chartsLoader;
    private readonly IChartSettingsInitializer _chartSettingsInitializer;
    private readonly IChartJsonComplementer[] _complementers;
    private readonly IJsonSerializationService _jsonSerializationService;

    public ChartRepository(IChartJsonLoader chartJsonLoader, IChartJsonContextFactory chartJsonContextFactory, Lazy<IChartsLoader> chartsLoader,
        IJsonSerializationService jsonSerializationService, IChartJsonComplementer[] complementers,
        IChartSettingsInitializer chartSettingsInitializer)
    {
        _chartSettingsInitializer = chartSettingsInitializer;
        _chartJsonLoader = chartJsonLoader;
        _chartJsonContextFactory = chartJsonContextFactory;
        _chartsLoader = chartsLoader;
        _jsonSerializationService = jsonSerializationService;
        _complementers = complementers.OrderBy(c => c.Order).ToArray();
        LoadLocalChart();
    }

    public IRepositoryItemsCollection<IChartJsonContext> Charts => _charts;

    public IChartJsonContext LocalChartContext { get; private set; }

    public async Task LoadWorkspaceCharts(string workspaceId, IPublicCancellationToken publicCancellationToken)
    {
        var fullCharts = await _chartsLoader.Value.LoadFullListAsync(workspaceId, publicCancellationToken);
        if (publicCancellationToken.IsCanceled)
        {
            return;
        }

        var contexts = new List<IChartJsonContext>();
        foreach (var fullChart in fullCharts)
        {
            // The chart as last changed on the device (each change is saved under the chart's id), else the server's.
            var chartJson = await _chartJsonLoader.LoadChart(fullChart.Metadata.Uuid, publicCancellationToken);
            if (chartJson == null)
            {
                chartJson = _jsonSerializationService.Deserialize<ChartJson>(fullChart.Json);
                // The server leaves out empty sections (a chart without indicators has no indicator list), so they are
                // filled as for a chart stored on the device.
                await _chartSettingsInitializer.InitializeMissingJsonSections(chartJson, publicCancellationToken);
                foreach (var complementer in _complementers)
                {
                    complementer.Complement(chartJson);
                }
            }

            contexts.Add(_chartJsonContextFactory.Create(fullChart.Metadata.Uuid, chartJson, fullChart.Metadata));
        }

        var old = _charts.ToList();
        _charts.Clear();
        _charts.AddRange(contexts);
        old.ForEach(c => c.Dispose());
    }

    private async void LoadLocalChart()
    {
        try
        {
            var chartJson = await _chartJsonLoader.LoadOrCreateLocalChart(LocalChartName, PublicCancellationToken.None);
            // The device's chart belongs to no workspace and has no server revision.
            var metadata = new ChartMetadata(LocalChartName, null, 0, chartJson.GeneralSettings?.SymbolName, chartJson.GeneralSettings?.Period);
            LocalChartContext = _chartJsonContextFactory.Create(LocalChartName, chartJson, metadata);
            IsReady = true;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to load the local chart");
        }
    }
}
