/*
 * Creates a default workspace model asynchronously, taking only a cancellation token.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.Chart.Workspaces
{
	public interface IDefaultWorkspaceCreatorService
	{
		Task<IChartsWorkspaceModel> CreateDefaultWorkspaceAsync(IPublicCancellationToken publicCancellationToken);
	}
}
