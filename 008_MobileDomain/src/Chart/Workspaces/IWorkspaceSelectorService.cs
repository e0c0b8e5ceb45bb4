/*
 * Holds a selected workspace that may be null, sets it through SelectWorkspace and raises
 * SelectedWorkspaceUpdated.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Chart.Workspaces;

public interface IWorkspaceSelectorService : IReadyStatusProvider
{
	IChartsWorkspaceModel? SelectedWorkspace { get; }

	void SelectWorkspace(IChartsWorkspaceModel workspace);

	event Action SelectedWorkspaceUpdated;
}
