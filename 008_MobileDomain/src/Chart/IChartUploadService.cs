/*
 * Uploads chart JSON under a chart id and a workspace id as a cancellable task, with readiness
 * reporting.
 */
using Mobile.Domain.Chart.JsonObjects;
using CancellationToken = Core.Tools.Cancellation.IPublicCancellationToken;

namespace Mobile.Domain.Chart;

using Application.Ready;

public interface IChartUploadService : IReadyStatusProvider
{
	Task<ChartUploadResult> Upload(ChartJson chartJson, string chartId, string workspaceId,
		CancellationToken publicCancellationToken);
}
