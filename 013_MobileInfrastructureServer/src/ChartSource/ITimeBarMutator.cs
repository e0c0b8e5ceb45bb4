/*
 * Returns a trend bar with new bid and ask applied; either may be null.
 */
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource;

public interface ITimeBarMutator
{
    TrendBar ApplyQuotes(TrendBar trendBar, decimal? bid, decimal? ask);
}
