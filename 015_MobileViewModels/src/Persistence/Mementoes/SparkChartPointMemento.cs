/*
 * A single spark-chart point, carrying only its numeric value.
 */
namespace Mobile.ViewModels.Persistence.Mementoes
{
	public class SparkChartPointMemento
	{
		#region data properties

		public double Value { get; set; }

		#endregion
	}
}
