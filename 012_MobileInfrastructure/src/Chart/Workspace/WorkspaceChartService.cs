/*
 * Creates a chart in a workspace by delegating to the chart creator service, then announces the
 * new chart model through ChartCreated before returning it.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.Workspaces;

namespace Mobile.Infrastructure.Chart.Workspace
{
    [Export(typeof(IWorkspaceChartService))]
    public class WorkspaceChartService : IWorkspaceChartService
    {
        private readonly IChartCreatorService _chartCreatorService;

        
        public WorkspaceChartService(IChartCreatorService chartCreatorService)
        {
            _chartCreatorService = chartCreatorService;
        }


        public async Task<IChartModel> CreateChartAsync(string workspaceName, string symbolName, 
            IPublicCancellationToken publicCancellationToken)
        {
            var model = await _chartCreatorService.CreateChartAsync(workspaceName, symbolName, publicCancellationToken);
            
            // The null-conditional call skips raising when no handler is attached. If creation
            // throws, the event is not raised.
            ChartCreated?.Raise(model);

            return model;
        }

        public event Action<IChartModel> ChartCreated;
    }
}
