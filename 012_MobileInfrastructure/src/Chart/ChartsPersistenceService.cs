/*
 * Stores each chart as a JSON text file named after the chart inside a "charts" folder under the
 * settings directory. Saves and deletes are chained: each new operation installs its own
 * TaskCompletionSource as the last operation and awaits the previous one before touching the disk,
 * so file writes and deletes run in call order. Loads stay outside this chain and return null when
 * the file is missing or when reading or deserializing throws.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.FileManagement;
using Mobile.Domain.Application;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.JsonSerialization;

namespace Mobile.Infrastructure.Chart;

[Export(InstanceKind.Singleton, typeof(IChartsPersistenceService))]
public class ChartsPersistenceService : IChartsPersistenceService
{
    public const string ChartsFolderName = "charts";
    
    private readonly IApplicationSettingsFolderPathService _applicationSettingsFolderPathService;
    private readonly IFileService _fileService;
    private readonly IJsonSerializationService _jsonSerializationService;
    /// <summary>
    /// Tail of the save/delete chain; it is null until the first save or delete, and each operation
    /// completes its source once it is done.
    /// </summary>
    private TaskCompletionSource<bool> _lastOperation;

    public ChartsPersistenceService(IFileService fileService,
        IApplicationSettingsFolderPathService applicationSettingsFolderPathService,
        IJsonSerializationService jsonSerializationService)
    {
        _fileService = fileService;
        _applicationSettingsFolderPathService = applicationSettingsFolderPathService;
        _jsonSerializationService = jsonSerializationService;
    }
    
    public async Task<ChartJson> LoadChart(string name)
    {
        var fullFileName = GetFullFileName(name);
        if (!_fileService.FileExists(fullFileName))
        {
            return null;
        }
        try
        {
            var jsonAsText = await _fileService.ReadAllTextAsync(fullFileName, CancellationToken.None);
            return _jsonSerializationService.Deserialize<ChartJson>(jsonAsText);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, "Failed to load chart " + name);
        }
        return null;
    }

    public async Task SaveChart(string name, ChartJson chartJson)
    {
        await SaveChart(name, _jsonSerializationService.Serialize(chartJson));
    }

    public async Task SaveChart(string name, string jsonText)
    {
        var chartOperation = new TaskCompletionSource<bool>();
        // The new source is installed before awaiting, so a save or delete that starts next queues
        // behind this one.
        await WaitForLastOperationToComplete(chartOperation);
        
        var fullPath = GetFullFileName(name);
        if (!_fileService.CreateDirectoryIfNeeded(Path.GetDirectoryName(fullPath).NotNull()))
        {
            _logger.Warn("Failed to create directory for chart " + name);
            // The source must be completed on every exit path, including failures; otherwise every
            // later save or delete would wait on it forever.
            chartOperation.SetResult(false);
            return;
         }

        try
        {
            await _fileService.WriteAllTextAsync(fullPath, jsonText, CancellationToken.None);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, "Failed to save chart " + name);
            // Completing with false still lets queued operations go ahead; the false value only
            // records that this save failed.
            chartOperation.SetResult(false);
            return;
        }
        
        chartOperation.SetResult(true);
    }

    public async Task DeleteChart(string name)
    {
        var chartOperation = new TaskCompletionSource<bool>();
        await WaitForLastOperationToComplete(chartOperation);
        var fullPath = GetFullFileName(name);
        _fileService.TryDeleteFile(fullPath);
        // Completed with true whatever TryDeleteFile reports.
        chartOperation.SetResult(true);
    }

    private string GetFullFileName(string name)
    {
        // For example, the name "abc" resolves to <settings directory>/charts/abc.json.
        return Path.Combine(_applicationSettingsFolderPathService.GetSettingsDirectory(), ChartsFolderName,
            name + ".json");
    }

    private async Task WaitForLastOperationToComplete(TaskCompletionSource<bool> newOperation)
    {
        var lastOperation = _lastOperation;
        _lastOperation = newOperation;
        
        if (lastOperation != null)
        {
            await lastOperation.Task;
        }
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChartsPersistenceService));
}
