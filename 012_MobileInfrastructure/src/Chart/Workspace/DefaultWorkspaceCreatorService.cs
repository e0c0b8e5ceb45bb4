/*
 * Creates and uploads a first workspace from the chart currently held in the local chart context,
 * then returns a workspace model for it. The upload service and the chart repository are both
 * awaited until ready before the current chart is read.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Guid;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Workspaces;
using Mobile.Domain.Extensions;
using Mobile.LocalizedStrings;

namespace Mobile.Infrastructure.Chart.Workspace
{
    [Export(typeof(IDefaultWorkspaceCreatorService))]
    public class DefaultWorkspaceCreatorService : IDefaultWorkspaceCreatorService
    {
        private readonly IChartRepository _chartRepository;
        private readonly IChartUploadService _chartUploadService;
        private readonly IGuidService _guidService;
        private readonly Func<string,IChartsWorkspaceModel> _workspaceModelFactory;

        public DefaultWorkspaceCreatorService(IGuidService guidService, IChartRepository chartRepository,
            Func<string,IChartsWorkspaceModel> workspaceModelFactory, IChartUploadService chartUploadService)
        {
            _guidService = guidService;
            _chartRepository = chartRepository;
            _workspaceModelFactory = workspaceModelFactory;
            _chartUploadService = chartUploadService;
        }
        
        public async Task<IChartsWorkspaceModel> CreateDefaultWorkspaceAsync(IPublicCancellationToken publicCancellationToken)
        {
            await _chartUploadService.ReadyAsync(publicCancellationToken);
            await _chartRepository.ReadyAsync(publicCancellationToken);
            
            var chartJson = _chartRepository.LocalChartContext.CurrentChart;
            
            // The null-conditional counts treat a missing list as empty. With Drawings null and
            // Indicators.Count 2, null > 0 is false and 2 > 0 is true, so the workspace counts as
            // non-empty.
            var isNonEmptyWorkspace = chartJson.Drawings?.Count > 0 || chartJson.Indicators?.Count > 0;
            // A chart with drawings or indicators is named MobileWorkspace, and an empty one gets
            // the WorkspaceOneDefault name.
            var workspaceName = isNonEmptyWorkspace ? MobileStrings.MobileWorkspace : MobileStrings.WorkspaceOneDefault;
            await _chartUploadService.Upload(chartJson, _guidService.CreateNewGuidString(), workspaceName, publicCancellationToken);
            
            // The model is built from the name alone; the new GUID passed to Upload is not handed
            // to it.
            return _workspaceModelFactory(workspaceName);
        }
    }
}
