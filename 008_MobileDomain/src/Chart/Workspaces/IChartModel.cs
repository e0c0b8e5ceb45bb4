/*
 * Exposes a chart's id as a read-only string.
 */
namespace Mobile.Domain.Chart.Workspaces;

public interface IChartModel
{
	string ChartId { get; }
}
