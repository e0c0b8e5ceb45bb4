/*
 * Creates the chart source that serves bars of one symbol in one frame period; each call to Create
 * returns an IChartSource for the given symbol name and period.
 */
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.Infrastructure.Server.ChartSource.RangeBars;
using Mobile.Infrastructure.Server.ChartSource.RenkoBars;
using Mobile.Infrastructure.Server.ChartSource.ServerTimeBars;
using Mobile.Infrastructure.Server.ChartSource.TickBars;
using Mobile.Infrastructure.Server.ChartSource.Ticks;

namespace Mobile.Infrastructure.Server.ChartSource
{
    public interface IChartSourceFactory
    {
        IChartSource Create(string symbolName, ChartFramePeriod framePeriod);
    }
}
