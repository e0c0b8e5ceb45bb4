/*
 * Gives the number of ticks that make up one bar for each listed TickBarVolume member.
 */
using Mobile.Domain.TickCharts;
using System;

namespace Mobile.Domain.ChartFrames;

public static class TickFramePeriodExtensions
{
    /// <summary>
    /// Each count matches the number in the member's name, for example T250 gives 250. The list
    /// skips values such as 70. Any member not listed, including an undefined value cast to the
    /// enum, throws ArgumentOutOfRangeException, so a new member needs its own entry here.
    /// </summary>
    public static int GetTickCount(this TickFramePeriod tickFramePeriod)
    {
        return tickFramePeriod.Value switch
        {
            TickBarVolume.T1 => 1,
            TickBarVolume.T2 => 2,
            TickBarVolume.T3 => 3,
            TickBarVolume.T4 => 4,
            TickBarVolume.T5 => 5,
            TickBarVolume.T6 => 6,
            TickBarVolume.T7 => 7,
            TickBarVolume.T8 => 8,
            TickBarVolume.T9 => 9,
            TickBarVolume.T10 => 10,
            TickBarVolume.T15 => 15,
            TickBarVolume.T20 => 20,
            TickBarVolume.T25 => 25,
            TickBarVolume.T30 => 30,
            TickBarVolume.T40 => 40,
            TickBarVolume.T50 => 50,
            TickBarVolume.T60 => 60,
            TickBarVolume.T80 => 80,
            TickBarVolume.T90 => 90,
            TickBarVolume.T100 => 100,
            TickBarVolume.T150 => 150,
            TickBarVolume.T200 => 200,
            TickBarVolume.T250 => 250,
            TickBarVolume.T300 => 300,
            TickBarVolume.T500 => 500,
            TickBarVolume.T750 => 750,
            TickBarVolume.T1000 => 1000,
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
