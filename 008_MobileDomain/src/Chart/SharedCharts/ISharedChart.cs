/*
 * Exposes a shared chart's Uuid and Title as read-only strings.
 */
namespace Mobile.Domain.Chart.SharedCharts
{
	public interface ISharedChart
	{
		string Uuid { get; }
		string Title { get; }
	}
}
