/*
 * Records for a chart frame's period: standard and Heikin-Ashi frames hold a TimeFrame, tick
 * frames a TickBarVolume, and Renko and range frames an int.
 */
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.Domain.ChartFrames;

public abstract record ChartFramePeriod
{
   
}

public sealed record StandardTimeFramePeriod(TimeFrame Value) : ChartFramePeriod;

public sealed record HeikinAshiTimeFramePeriod(TimeFrame Value) : ChartFramePeriod;

public sealed record TickFramePeriod(TickBarVolume Value) : ChartFramePeriod;

public sealed record RenkoFramePeriod(int Value) : ChartFramePeriod;

public sealed record RangeFramePeriod(int Value) : ChartFramePeriod;
