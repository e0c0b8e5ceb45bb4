/*
 * A singleton that wraps the ChartDeltaEntry constructor and passes the type and the data through
 * unchanged.
 */
using Core.Container;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Chart;

[Export(InstanceKind.Singleton, typeof(IChartDeltaEntryFactory))]
public class ChartDeltaEntryFactory : IChartDeltaEntryFactory
{
	public ChartDeltaEntry Create(ChartDeltaEntryType type, object data)
	{
		return new ChartDeltaEntry(type, data);
	}
}
