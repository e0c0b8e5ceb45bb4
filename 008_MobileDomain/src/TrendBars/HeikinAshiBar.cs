/*
 * Bar record holding the Ha open, high, low and close next to the real open, high, low and close
 * for one period, plus tick volume and an optional last-update time; an extension projects it onto
 * a plain TrendBar built from the Ha prices.
 */
using System;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.TrendBars;

public sealed class HeikinAshiBar
{
    public HeikinAshiBar(
        in DateTimeKey openDateTime,
        DateTime? utcLastUpdate,
        double haOpen,
        double haHigh,
        double haLow,
        double haClose,
        double realOpen,
        double realHigh,
        double realLow,
        double realClose,
        long tickVolume)
    {
        OpenDateTime = openDateTime;
        UtcLastUpdate = utcLastUpdate;
        HaOpen = haOpen;
        HaHigh = haHigh;
        HaLow = haLow;
        HaClose = haClose;
        RealOpen = realOpen;
        RealHigh = realHigh;
        RealLow = realLow;
        RealClose = realClose;
        TickVolume = tickVolume;
    }
    
    public double HaOpen { get; }
    public double HaHigh { get; }
    public double HaLow { get; }
    public double HaClose { get; }
    public double RealOpen { get; }
    public double RealHigh { get; }
    public double RealLow { get; }
    public double RealClose { get; }
    public long TickVolume { get; }
    public DateTimeKey OpenDateTime { get; }
    /// <summary>
    /// The only mutable member, so the update time can change after construction while all prices
    /// stay fixed.
    /// </summary>
    public DateTime? UtcLastUpdate { get; set; }
}

public static class HeikinAshiBarExtensions
{
    public static TrendBar ToTrendBar(this HeikinAshiBar heikinAshiBar)
    {
        // Copied to a local because an explicit in argument must be a variable, not a property.
        // The real prices and UtcLastUpdate are dropped.
        DateTimeKey key = heikinAshiBar.OpenDateTime;
        return new TrendBar(
            in key,
            heikinAshiBar.HaOpen,
            heikinAshiBar.HaHigh,
            heikinAshiBar.HaLow,
            heikinAshiBar.HaClose,
            heikinAshiBar.TickVolume);
    }
}
