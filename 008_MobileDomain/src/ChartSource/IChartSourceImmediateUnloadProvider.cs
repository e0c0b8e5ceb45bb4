/*
 * Holds a settable UnloadImmediate flag and an Updated event.
 */
namespace Mobile.Domain.ChartSource;

public interface IChartSourceImmediateUnloadProvider
{
	bool UnloadImmediate { get; set; }

	event Action Updated;
}
