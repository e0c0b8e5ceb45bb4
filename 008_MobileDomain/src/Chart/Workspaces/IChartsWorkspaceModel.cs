/*
 * Exposes a workspace's id as a read-only string.
 */
namespace Mobile.Domain.Chart.Workspaces;

public interface IChartsWorkspaceModel
{
	string WorkspaceId { get; }
}
