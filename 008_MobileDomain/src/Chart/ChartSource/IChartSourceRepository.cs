/*
 * Declares an async factory that opens a chart data token for a symbol name and a frame period.
 */
using Mobile.Domain.ChartFrames;

namespace Mobile.Domain.Chart.ChartSource;

public interface IChartSourceRepository
{
	Task<IChartSourceToken> CreateToken(string symbolName, ChartFramePeriod framePeriod);
}
