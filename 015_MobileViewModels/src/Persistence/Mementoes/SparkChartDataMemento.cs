/*
 * Holds spark-chart points as an array that starts empty and can be set only within this assembly.
 */
using System;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	public class SparkChartDataMemento
	{
		#region collection properties

		public SparkChartPointMemento[] Points { get; internal set; } = Array.Empty<SparkChartPointMemento>();

		#endregion
	}
}
