/*
 * Creates a chart model asynchronously from a workspace name and a symbol name, with cancellation.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.Chart.Workspaces
{
	public interface IChartCreatorService
	{
		Task<IChartModel> CreateChartAsync(string workspaceName, string symbolName, IPublicCancellationToken publicCancellationToken);
	}
}
