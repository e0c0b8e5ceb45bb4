/*
 * Tries to remove a workspace by id, returns a bool and raises WorkspaceRemoved with a string.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.Chart.Workspaces
{
	public interface IRemoveChartWorkspaceService
	{
		Task<bool> TryRemoveWorkspaceAsync(string workspaceId, IPublicCancellationToken cancellationToken);

		event Action<string> WorkspaceRemoved;
	}
}
