/*
 * Immutable outcome of the live tick bar request, holding an optional bar and an optional last
 * quote time; the private constructor means results come only from the two factories.
 */
using System;
using Mobile.Domain.Promises;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

public class GetSymbolLiveTickBarPromiseResult : PromiseResult
{
    private GetSymbolLiveTickBarPromiseResult(bool succeed, TrendBar? liveTickBar, DateTime? lastQuoteTime) : base(
        succeed)
    {
        LiveTickBar = liveTickBar;
        LastQuoteTime = lastQuoteTime;
    }

    public TrendBar? LiveTickBar { get; }
    
    public DateTime? LastQuoteTime { get; }
    
    /// <summary>
    /// A success may carry nulls for both values, as OnTimeout does.
    /// </summary>
    public static GetSymbolLiveTickBarPromiseResult CreateSuccess(TrendBar? liveTickBar, DateTime? lastQuoteTime)
    {
        return new GetSymbolLiveTickBarPromiseResult(true, liveTickBar, lastQuoteTime);
    }

    /// <summary>
    /// A failure always carries null for both values.
    /// </summary>
    public static GetSymbolLiveTickBarPromiseResult CreateFailed()
    {
        return new GetSymbolLiveTickBarPromiseResult(succeed: false, liveTickBar: null, lastQuoteTime: null);
    }
}
