/*
 * Loads a read-only collection of strings for workspaces, with cancellation.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.Chart.Workspaces
{
	public interface IChartsWorkspaceLoader
	{
		Task<IReadOnlyCollection<string>> LoadWorkspacesAsync(IPublicCancellationToken cancellationToken);
	}
}
