/*
 * Promise result for a historical trend-bar request: the loaded bars, an optional live bar, and
 * whether more history remains.
 */
using System;
using Mobile.Domain.Promises;

namespace Mobile.Domain.TrendBars;

public sealed class HistoricalTrendBarsPromiseResult : PromiseResult
{
    /// <summary>
    /// Shared failed result with an empty array, no live bar and HasMore false.
    /// </summary>
    public static readonly HistoricalTrendBarsPromiseResult Failure = new(false, Array.Empty<TrendBar>(), null, false);
    
    public HistoricalTrendBarsPromiseResult(bool succeed, TrendBar[] trendBars, TrendBar? liveTrendBar, bool hasMore) : base(succeed)
    {
        TrendBars = trendBars;
        LiveTrendBar = liveTrendBar;
        HasMore = hasMore;
    }

    public TrendBar[] TrendBars { get; }
    public TrendBar? LiveTrendBar { get; }
    public bool HasMore { get; }
}
