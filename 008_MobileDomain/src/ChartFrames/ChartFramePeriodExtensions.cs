/*
 * Turns chart frame periods into display and log names, bar counts, signal terms and period start
 * times. Callers switch on the five period subtypes. Standard and Heikin Ashi delegate to their
 * TimeFrame, while tick, Renko and range use their own value. The start-time helpers cut a date to
 * the period open in New York time. They then push any time that falls in a daylight-saving gap
 * forward by an hour, and GetStartOfPeriodInUtc wraps this in a round trip from UTC and back.
 */
using Core.Tools.Extensions;
using Mobile.Domain.TickCharts;
using Mobile.Domain.Time;
using Mobile.Domain.TrendBars;
using System;

namespace Mobile.Domain.ChartFrames;

public static class ChartFramePeriodExtensions
{
    /// <summary>
    /// Heikin Ashi, Renko and range names get the prefixes "H", "Re" and "Ra" joined by a
    /// zero-width space (U+200B), which allows a line break there without showing a gap. For
    /// example, Renko 10 gives "Re", U+200B, "10". Any other subtype throws.
    /// </summary>
    public static string ToShortName(this ChartFramePeriod chartFramePeriod)
    {
        return chartFramePeriod switch
        {
            StandardTimeFramePeriod standardTimeFramePeriod => standardTimeFramePeriod.Value.ToShortName(),
            HeikinAshiTimeFramePeriod heikinAshiTimeFramePeriod => $"H\u200B{heikinAshiTimeFramePeriod.Value.ToShortName()}",
            TickFramePeriod tickFramePeriod => tickFramePeriod.Value.ToShortName(),
            RenkoFramePeriod renkoFramePeriod => $"Re\u200B{renkoFramePeriod.Value}",
            RangeFramePeriod rangeFramePeriod => $"Ra\u200B{rangeFramePeriod.Value}",
            _ => throw new ArgumentOutOfRangeException()
        };
    }
    public static string ToLongName(this ChartFramePeriod chartFramePeriod)
    {
        return chartFramePeriod switch
        {
            StandardTimeFramePeriod standardTimeFramePeriod => standardTimeFramePeriod.Value.ToLongName(),
            HeikinAshiTimeFramePeriod heikinAshiTimeFramePeriod => heikinAshiTimeFramePeriod.Value.ToLongName(),
            TickFramePeriod tickFramePeriod => tickFramePeriod.Value.ToLongName(),
            RenkoFramePeriod renkoFramePeriod => ToLongNameRenkoRange(renkoFramePeriod.Value),
            RangeFramePeriod rangeFramePeriod => ToLongNameRenkoRange(rangeFramePeriod.Value),
            _ => throw new ArgumentOutOfRangeException()
        };
    }
    /// <summary>
    /// Only a height of exactly 1 is singular. For example, 10 gives "10 pips" and 0 gives "0
    /// pips".
    /// </summary>
    private static string ToLongNameRenkoRange(int height)
    {
        return height switch
        {
            1 => "1 pip",
            _ => $"{height} pips"
        };
    }
    /// <summary>
    /// Unlike the display names, this returns "unknown" for an unrecognised subtype instead of
    /// throwing.
    /// </summary>
    public static string ToNameForLogs(this ChartFramePeriod chartFramePeriod)
    {
        return chartFramePeriod switch
        {
            StandardTimeFramePeriod standardTimeFramePeriod => $"standard {standardTimeFramePeriod.Value}",
            HeikinAshiTimeFramePeriod heikinAshiTimeFramePeriod => $"heikin ashi {heikinAshiTimeFramePeriod.Value}",
            TickFramePeriod tickFramePeriod => $"tick {tickFramePeriod.Value}",
            RenkoFramePeriod renkoFramePeriod => $"renko {renkoFramePeriod.Value}",
            RangeFramePeriod rangeFramePeriod => $"range {rangeFramePeriod.Value}",
            _ => "unknown"
        };
    }
    /// <summary>
    /// For time frames, the span in minutes is divided by the frame length and truncated toward
    /// zero by the cast. For example, 90 minutes on a 60-minute frame gives 1.5, which becomes 1.
    /// Tick, Renko and range periods count one per second of the span. The checked cast throws
    /// OverflowException when the result falls outside the long range.
    /// </summary>
    public static long GetBarCount(this ChartFramePeriod chartFramePeriod, TimeSpan timeSpan) 
    {
        return chartFramePeriod switch
        {
            StandardTimeFramePeriod standardTimeFramePeriod => checked((long)GetBarFractionalCount(standardTimeFramePeriod.Value, timeSpan)),
            HeikinAshiTimeFramePeriod heikinAshiTimeFramePeriod => checked((long)GetBarFractionalCount(heikinAshiTimeFramePeriod.Value, timeSpan)),
            TickFramePeriod or RenkoFramePeriod or RangeFramePeriod => checked((long)timeSpan.TotalSeconds),
            _ => throw new ArgumentOutOfRangeException()
        };
    }
    private static double GetBarFractionalCount(TimeFrame timeFrame, TimeSpan timeSpan) 
    {
        return timeSpan.TotalMinutes / timeFrame.GetLengthInMinutes();
    }
    /// <summary>
    /// Only standard periods look at their time frame. Heikin Ashi periods map to Intraday even
    /// when they use the same frame.
    /// </summary>
    public static Trading.Signals.TargetTerm ToTargetTerm(this ChartFramePeriod chartFramePeriod)
    {
        return chartFramePeriod switch
        {
            StandardTimeFramePeriod standardTimeFramePeriod => standardTimeFramePeriod.Value.ToTargetTerm(),
            _ => Trading.Signals.TargetTerm.Intraday
        };
    }
    /// <summary>
    /// Hour and the longer frames listed map to ShortTerm, and every other frame maps to Intraday.
    /// </summary>
    private static Trading.Signals.TargetTerm ToTargetTerm(this TimeFrame timeFrame)
    {
        return timeFrame switch
        {
            TimeFrame.Hour or TimeFrame.Hour2 or TimeFrame.Hour3 or TimeFrame.Hour4 or TimeFrame.Daily or TimeFrame.Weekly => Trading.Signals.TargetTerm.ShortTerm,
            _ => Trading.Signals.TargetTerm.Intraday
        };
    }
    /// <summary>
    /// Seconds and any sub-second part are dropped for tick, Renko and range periods, and the
    /// DateTime Kind is kept. The result may fall in a daylight-saving gap, hence the name.
    /// </summary>
    public static DateTime CutToOpenByNewYorkRegardlessIsInvalidTime(this ChartFramePeriod chartFramePeriod, DateTime date)
    {
        DateTime CutSecond(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, dateTime.Kind);
        }
        return chartFramePeriod switch
        {
            StandardTimeFramePeriod standardTimeFramePeriod => standardTimeFramePeriod.Value.CutToOpenByNewYorkRegardlessIsInvalidTime(date),
            HeikinAshiTimeFramePeriod heikinAshiTimeFramePeriod => heikinAshiTimeFramePeriod.Value.CutToOpenByNewYorkRegardlessIsInvalidTime(date),
            TickFramePeriod => CutSecond(date),
            RenkoFramePeriod => CutSecond(date),
            RangeFramePeriod => CutSecond(date),
            _ => throw new ArgumentOutOfRangeException()
        };
    }
    /// <summary>
    /// IsInvalidTime is true for wall-clock times skipped when clocks go forward. Adding an hour
    /// moves such a time past the gap, for example 02:30 becomes 03:30.
    /// </summary>
    private static DateTime AdjustTimeIfInvalid(this DateTime time, TimeZoneInfo timeZoneInfo)
    {
        return timeZoneInfo.IsInvalidTime(time) ? time.AddHours(1) : time;
    }
    /// <summary>
    /// The cut comes first because the cut value itself can land in a New York daylight-saving gap,
    /// and only then can that be corrected.
    /// </summary>
    public static DateTime CutToOpenByNewYork(this DateTime date, ChartFramePeriod chartFramePeriod)
    {
        return chartFramePeriod
            .CutToOpenByNewYorkRegardlessIsInvalidTime(date)
            .AdjustNewYorkTimeIfInvalid();
    }
    private static DateTime AdjustNewYorkTimeIfInvalid(this DateTime newYorkTime)
    {
        return newYorkTime.AdjustTimeIfInvalid(TimeZoneInfoProvider.NewYorkTimeZoneLazy.Value);
    }
    /// <summary>
    /// Moves the value into New York time, cuts it to the period open and then moves it back.
    /// CutToOpenByNewYork has already pushed the cut value out of any daylight-saving gap before it
    /// is converted back.
    /// </summary>
    public static DateTime GetStartOfPeriodInUtc(this DateTime dateTime, ChartFramePeriod chartFramePeriod)
    {
        return dateTime
            .ConvertTime(TimeZoneInfo.Utc, TimeZoneInfoProvider.NewYorkTimeZoneLazy.Value)
            .CutToOpenByNewYork(chartFramePeriod)
            .ConvertTime(TimeZoneInfoProvider.NewYorkTimeZoneLazy.Value, TimeZoneInfo.Utc);
    }
}
