/*
 * Exported factory that creates a range-bar aggregator for a symbol and range period, seeded with
 * a live bar that may be null; each call returns a new instance with its own state.
 */
using Core.Container;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars
{
    [Export(typeof(IRangeBarAggregatorFactory))]
    public class RangeBarAggregatorFactory : IRangeBarAggregatorFactory
    {
        public IRangeBarAggregator Create(ISymbol symbolModel, RangeFramePeriod rangeFramePeriod, TrendBar initialLiveRangeBar)
        {
            return new RangeBarAggregator(symbolModel, rangeFramePeriod, initialLiveRangeBar);
        }
    }
}
