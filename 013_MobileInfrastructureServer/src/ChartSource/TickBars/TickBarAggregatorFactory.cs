/*
 * Exported as the ITickBarAggregatorFactory, it builds a TickBarAggregator for a tick period and
 * optional starting bar, and rejects the T1 period with NotSupportedException.
 */
using System;
using Core.Container;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

[Export(typeof(ITickBarAggregatorFactory))]
public class TickBarAggregatorFactory : ITickBarAggregatorFactory
{
    public ITickBarAggregator Create(TickFramePeriod tickFramePeriod, TrendBar? initialLiveTickBar)
    {
        if (tickFramePeriod.Value == TickBarVolume.T1)
        {
            throw new NotSupportedException();
        }

        return new TickBarAggregator(tickFramePeriod, initialLiveTickBar);
    }
}
