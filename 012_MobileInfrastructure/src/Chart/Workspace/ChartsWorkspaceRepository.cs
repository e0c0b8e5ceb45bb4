/*
 * Keeps the workspace list and the persisted last used workspace id in step. The constructor
 * subscribes to the creation and removal events before it queues the first load on the main thread
 * dispatcher. Add skips ids already listed, so a workspace that arrives both by event and by the
 * load appears once. Creating or removing a workspace also rewrites LastUsedWorkspace in the chart
 * settings persistence service, and that is the value the next load reads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Workspaces;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Chart.Workspace;

/// <summary>
/// The workspaces of the user, on the main thread. The server offers no list of workspaces, so the repository starts
/// from the last used one; a user with none gets the default workspace, made from the device's chart. Workspaces
/// created or removed later are added or dropped. Ready once that first step is done; offline when the default
/// workspace could not be created.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartsWorkspaceRepository))]
public sealed class ChartsWorkspaceRepository : ReadyStatusProviderBase, IChartsWorkspaceRepository, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChartsWorkspaceRepository));

    private readonly IChartRepository _chartRepository;
    private readonly IChartSettingsPersistenceService _chartSettingsPersistenceService;
    private readonly IDefaultWorkspaceCreatorService _defaultWorkspaceCreatorService;
    private readonly IRemoveChartWorkspaceService _removeChartWorkspaceService;
    private readonly ISymbolContextFactoryWithoutLifetimeScope _symbolContextFactory;
    private readonly IWorkspaceCreatorService _workspaceCreatorService;
    private readonly Func<string, IChartsWorkspaceModel> _workspaceModelFactory;
    /// <summary>
    /// Holds at most one model per workspace id, as long as items are only added through Add.
    /// </summary>
    private readonly RepositoryItemsCollection<IChartsWorkspaceModel> _workspaces = new(ThreadKind.Main);
    private bool _isOffline;

    public ChartsWorkspaceRepository(IChartSettingsPersistenceService chartSettingsPersistenceService,
        IDefaultWorkspaceCreatorService defaultWorkspaceCreatorService, IWorkspaceCreatorService workspaceCreatorService,
        IRemoveChartWorkspaceService removeChartWorkspaceService, Func<string, IChartsWorkspaceModel> workspaceModelFactory,
        IMainThreadDispatcher mainThreadDispatcher, IChartRepository chartRepository,
        ISymbolContextFactoryWithoutLifetimeScope symbolContextFactory)
    {
        _chartRepository = chartRepository;
        _symbolContextFactory = symbolContextFactory;
        _chartSettingsPersistenceService = chartSettingsPersistenceService;
        _defaultWorkspaceCreatorService = defaultWorkspaceCreatorService;
        _workspaceCreatorService = workspaceCreatorService;
        _removeChartWorkspaceService = removeChartWorkspaceService;
        _workspaceModelFactory = workspaceModelFactory;

        _workspaceCreatorService.WorkspaceCreated += OnWorkspaceCreated;
        _removeChartWorkspaceService.WorkspaceRemoved += OnWorkspaceRemoved;

        // The load runs later through the dispatcher, so Workspaces stays empty until it has run.
        mainThreadDispatcher.ExecuteAsync(LoadAsync, nameof(ChartsWorkspaceRepository) + ".Load");
    }

    public IRepositoryItems<IChartsWorkspaceModel> Workspaces => _workspaces;

    public bool IsOffline
    {
        get => _isOffline;
        private set
        {
            // OfflineStatusUpdated is raised only when the flag really changes.
            if (_isOffline == value)
            {
                return;
            }

            _isOffline = value;
            OfflineStatusUpdated.Raise();
        }
    }

    public event Action? OfflineStatusUpdated;

    private async Task LoadAsync()
    {
        var lastUsedWorkspace = _chartSettingsPersistenceService.LastUsedWorkspace;
        // A stored id is turned into a model directly by the factory, with no server call here.
        // IsOffline keeps its initial false on this path.
        if (!string.IsNullOrEmpty(lastUsedWorkspace))
        {
            Add(_workspaceModelFactory(lastUsedWorkspace));
        }
        else
        {
            try
            {
                // The device chart must have a symbol before the default workspace is created from
                // it.
                await SetInitialSymbolOfDeviceChartAsync();
                var defaultWorkspace = await _defaultWorkspaceCreatorService.CreateDefaultWorkspaceAsync(PublicCancellationToken.None);
                Add(defaultWorkspace);
                // Stored only after a successful create. A failure leaves the last used id empty,
                // so the next load tries the default workspace again.
                _chartSettingsPersistenceService.LastUsedWorkspace = defaultWorkspace.WorkspaceId;
                IsOffline = false;
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Failed to create the default workspace");
                IsOffline = true;
            }
        }

        // Set on both paths and after a failure too, so anything waiting for readiness is released
        // even when the repository is offline.
        IsReady = true;
    }

    /// <summary>
    /// The default workspace is made from the device's chart, which is created without a symbol; it gets the initial
    /// symbol (the first of the watchlist, or the fallbacks after it) so the workspace's chart can be shown.
    /// </summary>
    private async Task SetInitialSymbolOfDeviceChartAsync()
    {
        // LocalChartContext is read only after the chart repository reports ready.
        await _chartRepository.ReadyAsync(PublicCancellationToken.None);
        if (string.IsNullOrEmpty(_chartRepository.LocalChartContext.SymbolName))
        {
            // The symbol context is disposed when the method returns; only its name is kept on the
            // chart.
            using var symbolContext = await _symbolContextFactory.CreateForSomeSymbolAsync(string.Empty, PublicCancellationToken.None);
            _chartRepository.LocalChartContext.SymbolName = symbolContext.Value.Name;
        }
    }

    private void OnWorkspaceCreated(IChartsWorkspaceModel workspace)
    {
        Add(workspace);
        _chartSettingsPersistenceService.LastUsedWorkspace = workspace.WorkspaceId;
    }

    private void OnWorkspaceRemoved(string workspaceId)
    {
        // Copied to an array before removal, so the collection is not changed while it is being
        // enumerated. Every entry with that id is removed.
        var removed = _workspaces.Where(w => w.WorkspaceId == workspaceId).ToArray();
        if (removed.Length > 0)
        {
            _workspaces.RemoveRange(removed);
        }

        if (_chartSettingsPersistenceService.LastUsedWorkspace == workspaceId)
        {
            // When no workspace is left this passes null, which the persistence service stores as
            // an empty string. The next load then creates the default workspace again.
            _chartSettingsPersistenceService.LastUsedWorkspace = _workspaces.FirstOrDefault()?.WorkspaceId;
        }
    }

    private void Add(IChartsWorkspaceModel workspace)
    {
        if (_workspaces.All(w => w.WorkspaceId != workspace.WorkspaceId))
        {
            _workspaces.Add(workspace);
        }
    }

    public void Dispose()
    {
        // Only the event subscriptions are released; a load already queued on the dispatcher still
        // runs.
        _workspaceCreatorService.WorkspaceCreated -= OnWorkspaceCreated;
        _removeChartWorkspaceService.WorkspaceRemoved -= OnWorkspaceRemoved;
    }
}
