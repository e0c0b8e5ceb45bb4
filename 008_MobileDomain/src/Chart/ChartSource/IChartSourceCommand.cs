/*
 * Declares a command with one Handle overload for bar data and one for tick data.
 */
using Mobile.Domain.ChartSource;

namespace Mobile.Domain.Chart.ChartSource;

public interface IChartSourceCommand
{
	void Handle(TrendBarsSourceData trendBarsSourceData);
	void Handle(TicksSourceData ticksSourceData);
}
