/*
 * Extends the chart creator with a ChartCreated event that carries a chart model.
 */
namespace Mobile.Domain.Chart.Workspaces;

public interface IWorkspaceChartService : IChartCreatorService
{
	event Action<IChartModel> ChartCreated;
}
