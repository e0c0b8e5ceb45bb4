/*
 * Apply feeds live quotes in one at a time, and Flush hands back the range bars they have built,
 * as an IAggregateResult.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars
{
    public interface IRangeBarAggregator
    {
        void Apply(ChartQuote chartQuote);

        IAggregateResult Flush();
    }
}
