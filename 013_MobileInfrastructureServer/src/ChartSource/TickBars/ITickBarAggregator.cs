/*
 * Feeds live quotes into tick bars. Unlike the range aggregator, Apply returns a bool, which
 * TickChartSource ignores.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Extensions;
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

public interface ITickBarAggregator
{
    bool Apply(ChartQuote chartQuote);

    IAggregateResult Flush();
}
