/*
 * Assembly-internal map that registers the point's single Value under its property name.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	internal class SparkChartPointMementoMap : ClassMap<SparkChartPointMemento>
	{
		public SparkChartPointMementoMap()
		{
			Map(nameof(SparkChartPointMemento.Value), v => v.Value, (v, value) => v.Value = value);
		}
	}
}
