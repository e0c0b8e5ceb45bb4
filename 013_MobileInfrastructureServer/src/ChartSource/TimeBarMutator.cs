/*
 * Applies one incoming quote to a trend bar and returns a new bar; the input bar is left
 * unchanged.
 */
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource;

[Export(InstanceKind.Transient, typeof(ITimeBarMutator))]
public sealed class TimeBarMutator : ITimeBarMutator
{
    /// <summary>
    /// With no bid, only TickVolume rises by one. Otherwise the bid widens High and Low and becomes
    /// Close, and volume rises by one, or by two when an ask is also given. For example, High 1.2,
    /// Low 1.1 and a bid of 1.25 give High and Close 1.25.
    /// </summary>
    public TrendBar ApplyQuotes(TrendBar trendBar, decimal? bid, decimal? ask)
    {
        if (bid == null)
        {
            var openDateTime = trendBar.OpenDateTime;

            return new TrendBar(
                ref openDateTime,
                trendBar.Open,
                trendBar.High,
                trendBar.Low,
                trendBar.Close,
                trendBar.TickVolume + 1);
        }

        var bidDecimal = (double)bid.Value;
        var high = Math.Max(trendBar.High, bidDecimal);
        var low = Math.Min(trendBar.Low, bidDecimal);
        var tickVolume = trendBar.TickVolume + 1;

        if (ask != null) tickVolume++;

        var openDateTime2 = trendBar.OpenDateTime;

        return new TrendBar(
            ref openDateTime2,
            trendBar.Open,
            high,
            low,
            bidDecimal,
            tickVolume);
    }
}
