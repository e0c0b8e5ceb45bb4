using Core.Container;
using Mobile.Domain.Chart.Workspaces;

namespace Mobile.Infrastructure.Chart.Workspace;

/// <summary>
/// A workspace, known by its name, which is also its id on the server. Made per request through
/// Func&lt;string, IChartsWorkspaceModel&gt;.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChartsWorkspaceModel))]
public sealed class ChartsWorkspaceModel : IChartsWorkspaceModel
{
    public ChartsWorkspaceModel(string workspaceId)
    {
        WorkspaceId = workspaceId;
    }

    public string WorkspaceId { get; }

    public override string ToString() => WorkspaceId;
}
