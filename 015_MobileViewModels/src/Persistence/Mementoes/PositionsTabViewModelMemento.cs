/*
 * Persists the positions tab's IsAggregated flag, which is false on a new instance, and registers
 * it with the mapper under its property name.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	public class PositionsTabViewModelMemento : IRootMemento
	{
		public bool IsAggregated { get; set; }
	}

	public class PositionsTabViewModelMementoMap : ClassMap<PositionsTabViewModelMemento>
	{
		public PositionsTabViewModelMementoMap()
		{
			Map(nameof(PositionsTabViewModelMemento.IsAggregated), t => t.IsAggregated, (t, value) => t.IsAggregated = value);
		}
	}
}
