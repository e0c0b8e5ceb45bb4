/*
 * Creates a workspace model from a workspace name and a symbol name, and raises WorkspaceCreated
 * with a model.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.Chart.Workspaces
{
	public interface IWorkspaceCreatorService
	{
		Task<IChartsWorkspaceModel> CreateWorkspaceAsync(string workspaceName, string symbolName, IPublicCancellationToken publicCancellationToken);

		event Action<IChartsWorkspaceModel> WorkspaceCreated;
	}
}
