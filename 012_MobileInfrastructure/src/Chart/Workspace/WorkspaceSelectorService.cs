/*
 * Tracks the selected chart workspace and loads its charts from the chart repository before
 * publishing it. Selection requests go through a singular async operation. At startup the choice
 * prefers the last used workspace id from persisted settings, and it is redone when the workspace
 * repository becomes ready. A selection removed from the list is replaced with the first remaining
 * workspace, and SelectedWorkspaceUpdated fires after each change of SelectedWorkspace.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Workspaces;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.Chart.Workspace
{
    [Export(typeof(IWorkspaceSelectorService))]
    public class WorkspaceSelectorService : ReadyStatusWrapper, IWorkspaceSelectorService
    {
        private readonly IChartRepository _chartRepository;
        private readonly IChartSettingsPersistenceService _chartSettingsPersistenceService;
        private readonly IChartsWorkspaceRepository _chartsWorkspaceRepository;
        private readonly ISingularAsyncOperation _selectOperation;


        public WorkspaceSelectorService(IChartSettingsPersistenceService chartSettingsPersistenceService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory, IChartsWorkspaceRepository chartsWorkspaceRepository, 
            IChartRepository chartRepository)
            : base(chartsWorkspaceRepository)
        {
            _chartSettingsPersistenceService = chartSettingsPersistenceService;
            _chartsWorkspaceRepository = chartsWorkspaceRepository;
            _chartRepository = chartRepository;

            _chartsWorkspaceRepository.Workspaces.Changed += OnWorkspacesChanged;
            
            // The operation must exist before Initialize runs, because Initialize calls Start on
            // it right away.
            _selectOperation = singularAsyncOperationFactory.Create(nameof(WorkspaceSelectorService), SelectWorkspaceAsync);
            
            Initialize();
        }

        public IChartsWorkspaceModel SelectedWorkspace { get; private set; }
        public event Action SelectedWorkspaceUpdated;

        public void SelectWorkspace(IChartsWorkspaceModel workspace)
        {
            _selectOperation.Start(workspace);
        }
        
        /// <summary>
        /// Falls back to the first workspace when the saved id is empty or matches none. With no
        /// workspaces, null is started and nothing is selected.
        /// </summary>
        private void Initialize()
        {
            var lastUsedWorkspace = _chartSettingsPersistenceService.LastUsedWorkspace;

            var workspaceModel = !string.IsNullOrEmpty(lastUsedWorkspace)
                ? _chartsWorkspaceRepository.Workspaces.FirstOrDefault(x => x.WorkspaceId == lastUsedWorkspace)
                : _chartsWorkspaceRepository.Workspaces.FirstOrDefault();

            if (workspaceModel == null)
            {
                workspaceModel = _chartsWorkspaceRepository.Workspaces.FirstOrDefault();
            }

            _selectOperation.Start(workspaceModel);
        }

        private void OnWorkspacesChanged()
        {
            // Only a selection that has disappeared from the list is replaced. The replacement is
            // the first remaining workspace or null, and its charts are not loaded here.
            if (SelectedWorkspace != null && !_chartsWorkspaceRepository.Workspaces.Contains(SelectedWorkspace))
            {
                SelectedWorkspace = _chartsWorkspaceRepository.Workspaces.FirstOrDefault();

                SelectedWorkspaceUpdated.Raise();
            }
        }

        /// <summary>
        /// Receives the value passed to Start. Null returns early, keeping the current selection
        /// and raising no event.
        /// </summary>
        private async Task SelectWorkspaceAsync(object value, IPublicCancellationToken cancellationToken)
        {
            if (value == null)
            {
                return;
            }
            
            var selectedWorkspace = (IChartsWorkspaceModel)value;
            // SelectedWorkspace changes only after the charts have loaded, so a load that throws
            // leaves the old selection in place.
            await _chartRepository.LoadWorkspaceCharts(selectedWorkspace.WorkspaceId, cancellationToken);
            
            SelectedWorkspace = selectedWorkspace;
            
            SelectedWorkspaceUpdated.Raise();
        }

        protected override void OnIsReadyStatusChanged()
        {
            base.OnIsReadyStatusChanged();
            
            if (!IsReady)
            {
                return;
            }

            var lastUsedWorkspace = _chartSettingsPersistenceService.LastUsedWorkspace;

            // Unlike Initialize, a saved id that matches no workspace is not replaced by the first
            // one. Null is started and the selection stays as it was.
            var workspaceModel = string.IsNullOrEmpty(lastUsedWorkspace)
                ? _chartsWorkspaceRepository.Workspaces.FirstOrDefault()
                : _chartsWorkspaceRepository.Workspaces.FirstOrDefault(x => x.WorkspaceId == lastUsedWorkspace);
            
            _selectOperation.Start(workspaceModel);
        }

        /// <summary>
        /// Cancels the singular operation, then performs the same load-and-publish steps on the
        /// caller's token. A null workspace only cancels.
        /// </summary>
        public async Task SelectWorkspaceAsync(IChartsWorkspaceModel selectedWorkspace, IPublicCancellationToken cancellationToken)
        {
            _selectOperation.Cancel();

            if (selectedWorkspace == null)
            {
                return;
            }
            
            await _chartRepository.LoadWorkspaceCharts(selectedWorkspace.WorkspaceId, cancellationToken);
            
            SelectedWorkspace = selectedWorkspace;
            
            SelectedWorkspaceUpdated.Raise();
        }

        /// <summary>
        /// Also unsubscribes from Workspaces.Changed, so the repository stops calling this service
        /// after disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _selectOperation.Dispose();
            _chartsWorkspaceRepository.Workspaces.Changed -= OnWorkspacesChanged;
        }
    }
}
