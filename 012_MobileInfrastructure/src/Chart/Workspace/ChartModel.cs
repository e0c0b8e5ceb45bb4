using Mobile.Domain.Chart.Workspaces;

namespace Mobile.Infrastructure.Chart.Workspace;

/// <summary>
/// A chart created on the server, known by its uuid.
/// </summary>
public sealed record ChartModel(string ChartId) : IChartModel;
