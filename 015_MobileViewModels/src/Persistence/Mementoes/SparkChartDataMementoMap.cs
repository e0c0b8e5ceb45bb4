/*
 * Registers Points as a collection; because the map is in the same assembly, its setter lambda can
 * use the internal setter.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	internal class SparkChartDataMementoMap : ClassMap<SparkChartDataMemento>
	{
		public SparkChartDataMementoMap()
		{
			MapAsCollection(
				nameof(SparkChartDataMemento.Points),
				v => v.Points,
				(v, value) => v.Points = value);
		}
	}
}
