/*
 * Creates a tick bar aggregator for a tick period, starting from a current bar that may be null.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

public interface ITickBarAggregatorFactory
{
    ITickBarAggregator Create(TickFramePeriod tickFramePeriod, TrendBar? initialLiveTickBar);
}
