using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Guid;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Workspaces;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.Chart.Workspace;

/// <summary>
/// Creates a new chart of a symbol in a workspace: a chart with the default sections, uploaded under a fresh uuid.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartCreatorService))]
public class ChartCreatorService : IChartCreatorService
{
    private readonly IChartJsonLoader _chartJsonLoader;
    private readonly IChartUploadService _chartUploadService;
    private readonly IGuidService _guidService;

    public ChartCreatorService(IChartJsonLoader chartJsonLoader, IChartUploadService chartUploadService, IGuidService guidService)
    {
        _chartJsonLoader = chartJsonLoader;
        _chartUploadService = chartUploadService;
        _guidService = guidService;
    }

    /// <summary>
    /// Throws when the upload fails, so no model is returned for a chart that the server does not hold.
    /// </summary>
    public async Task<IChartModel> CreateChartAsync(string workspaceName, string symbolName, IPublicCancellationToken publicCancellationToken)
    {
        var chartJson = await _chartJsonLoader.CreateNewChart(publicCancellationToken);
        chartJson.GeneralSettings!.SymbolName = symbolName;

        var chartId = _guidService.CreateNewGuidString();
        await _chartUploadService.ReadyAsync(publicCancellationToken);
        await _chartUploadService.Upload(chartJson, chartId, workspaceName, publicCancellationToken);

        return new ChartModel(chartId);
    }
}
