/*
 * Creates a workspace by first creating its initial chart for the given symbol. It then builds the
 * workspace model from the name and announces it through WorkspaceCreated.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.Workspaces;

namespace Mobile.Infrastructure.Chart.Workspace
{
    [Export(typeof(IWorkspaceCreatorService))]
    public class WorkspaceCreatorService : IWorkspaceCreatorService
    {
        private readonly IChartCreatorService _chartCreatorService;
        private readonly Func<string,IChartsWorkspaceModel> _workspaceModelFactory;

        
        public WorkspaceCreatorService(Func<string, IChartsWorkspaceModel> workspaceModelFactory, IChartCreatorService chartCreatorService)
        {
            _workspaceModelFactory = workspaceModelFactory;
            _chartCreatorService = chartCreatorService;
        }

        public async Task<IChartsWorkspaceModel> CreateWorkspaceAsync(string workspaceName, string symbolName,
            IPublicCancellationToken publicCancellationToken)
        {
            // The chart's result is discarded. Awaiting it first means a failed chart creation
            // throws before any model is built or any event is raised.
            await _chartCreatorService.CreateChartAsync(workspaceName, symbolName, publicCancellationToken);

            // The model comes from the injected factory, keyed only by workspace name.
            var model = _workspaceModelFactory(workspaceName);
            
            WorkspaceCreated.Raise(model);

            return model;
        }

        public event Action<IChartsWorkspaceModel> WorkspaceCreated;
    }
}
