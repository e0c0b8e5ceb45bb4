/*
 * Creates a range bar aggregator for a symbol and range period, starting from the given live range
 * bar.
 */
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars
{
    public interface IRangeBarAggregatorFactory
    {
        IRangeBarAggregator Create(ISymbol symbolModel, RangeFramePeriod rangeFramePeriod, TrendBar initialLiveRangeBar);
    }
}
