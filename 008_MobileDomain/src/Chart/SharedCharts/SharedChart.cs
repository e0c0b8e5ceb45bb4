/*
 * Immutable pair of a shared chart's uuid and title.
 */
namespace Mobile.Domain.Chart.SharedCharts
{
	public class SharedChart : ISharedChart
	{
		public SharedChart(string uuid, string title)
		{
			Uuid = uuid;
			Title = title;
		}

		public string Uuid { get; }
		public string Title { get; }
	}
}
