/*
 * Persists the chosen spark-chart period, which is Day on a new instance.
 */
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Settings;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	public class SparkChartSettingsMemento : IRootMemento
	{
		public SparkChartPeriod SparkChartPeriod { get; set; } = SparkChartPeriod.Day;
	}
}
