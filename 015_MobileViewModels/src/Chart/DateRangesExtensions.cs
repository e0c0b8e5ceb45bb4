using System;
using Mobile.Domain.Chart;
using Mobile.Domain.TrendBars;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart;

/// <summary>
/// What each chart date range means: the bar time frame it is shown in, how far back it reaches,
/// and its texts. 1D is shown in 15-minute bars, 5D in 2-hour bars, 1M in 6-hour bars, 3M in daily
/// bars, 6M in 2-day bars, 1Y in weekly bars and 5Y in monthly bars.
/// </summary>
public static class DateRangesExtensions
{
    public static TimeFrame GetTimeFrame(this DateRanges dateRanges) =>
        dateRanges switch
        {
            DateRanges.Day1 => TimeFrame.Minute15,
            DateRanges.Day5 => TimeFrame.Hour2,
            DateRanges.Month1 => TimeFrame.Hour6,
            DateRanges.Month3 => TimeFrame.Daily,
            DateRanges.Month6 => TimeFrame.Day2,
            DateRanges.Year1 => TimeFrame.Weekly,
            DateRanges.Year5 => TimeFrame.Monthly,
            _ => throw new ArgumentOutOfRangeException(nameof(dateRanges), dateRanges, null)
        };

    /// <summary>
    /// The start of the range that ends at end (calendar days, months and years).
    /// </summary>
    public static DateTime GetStartDate(this DateRanges dateRanges, DateTime end) =>
        dateRanges switch
        {
            DateRanges.Day1 => end.AddDays(-1),
            DateRanges.Day5 => end.AddDays(-5),
            DateRanges.Month1 => end.AddMonths(-1),
            DateRanges.Month3 => end.AddMonths(-3),
            DateRanges.Month6 => end.AddMonths(-6),
            DateRanges.Year1 => end.AddYears(-1),
            DateRanges.Year5 => end.AddYears(-5),
            _ => throw new ArgumentOutOfRangeException(nameof(dateRanges), dateRanges, null)
        };

    public static string GetTitle(this DateRanges dateRanges) =>
        dateRanges switch
        {
            DateRanges.Day1 => MobileStrings.DateRange_1D,
            DateRanges.Day5 => MobileStrings.DateRange_5D,
            DateRanges.Month1 => MobileStrings.DateRange_1M,
            DateRanges.Month3 => MobileStrings.DateRange_3M,
            DateRanges.Month6 => MobileStrings.DateRange_6M,
            DateRanges.Year1 => MobileStrings.DateRange_1Y,
            DateRanges.Year5 => MobileStrings.DateRange_5Y,
            _ => throw new ArgumentOutOfRangeException(nameof(dateRanges), dateRanges, null)
        };

    /// <summary>
    /// The toast shown after the range is applied, naming the range and its bar period.
    /// </summary>
    public static string ToToastText(this DateRanges dateRanges) =>
        dateRanges switch
        {
            DateRanges.Day1 => MobileStrings._1DayIn15MinutePeriodsToastShort,
            DateRanges.Day5 => MobileStrings._5DaysIn2HourPeriodsToastShort,
            DateRanges.Month1 => MobileStrings._1MonthIn6HourPeriodsToastShort,
            DateRanges.Month3 => MobileStrings._3MonthsIn1DayPeriodsToastShort,
            DateRanges.Month6 => MobileStrings._6MonthsIn2DayPeriodsToastShort,
            DateRanges.Year1 => MobileStrings._1YearIn1WeekPeriodsToastShort,
            DateRanges.Year5 => MobileStrings._5YearsIn1MonthPeriodsToastShort,
            _ => throw new ArgumentOutOfRangeException(nameof(dateRanges), dateRanges, null)
        };
}
