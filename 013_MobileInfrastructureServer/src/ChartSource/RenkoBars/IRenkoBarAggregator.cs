/*
 * Apply feeds quotes into renko bricks, Flush returns the result with or without the live brick,
 * and GetLiveQuote returns the current quote.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.RenkoBars;

public interface IRenkoBarAggregator
{
    void Apply(ChartQuote chartQuote);

    IAggregateResult Flush(bool withLive);

    ChartQuote GetLiveQuote();
}
