/*
 * Converts StrategyRoiPeriod values into three kinds of display text from MobileStrings and turns
 * filter text back into a period. Each of the three formatters covers all seven named periods and
 * throws ArgumentOutOfRangeException for any other enum value. ToStrategyRoiPeriod is the inverse
 * of ToFilterDisplayName, so text produced by the other two formatters generally does not parse
 * back.
 */
using System;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Copy.Roi;

public static class StrategyRoiPeriodExtensions
{
    /// <summary>
    /// Long label; for example, OneWeek gives the Last7DaysPeriod string.
    /// </summary>
    public static string ToDisplayName(this StrategyRoiPeriod strategyRoiPeriod)
    {
        return strategyRoiPeriod switch
        {
            StrategyRoiPeriod.All => MobileStrings.AllPeriod,
            StrategyRoiPeriod.OneDay => MobileStrings.LastDayPeriod,
            StrategyRoiPeriod.OneWeek => MobileStrings.Last7DaysPeriod,
            StrategyRoiPeriod.OneMonth => MobileStrings.Last30DaysPeriod,
            StrategyRoiPeriod.ThreeMonths => MobileStrings.Last90DaysPeriod,
            StrategyRoiPeriod.SixMonths => MobileStrings.Last180DaysPeriod,
            StrategyRoiPeriod.OneYear => MobileStrings.Last365DaysPeriod,
            _ => throw new ArgumentOutOfRangeException(nameof(strategyRoiPeriod), strategyRoiPeriod, null)
        };
    }
    
    /// <summary>
    /// Compact label. For All it returns the same MobileStrings.All text as the filter name, so
    /// only that short label also parses back.
    /// </summary>
    public static string ToShortDisplayName(this StrategyRoiPeriod strategyRoiPeriod)
    {
        return strategyRoiPeriod switch
        {
            StrategyRoiPeriod.All => MobileStrings.All,
            StrategyRoiPeriod.OneDay => MobileStrings.Period_1D,
            StrategyRoiPeriod.OneWeek => MobileStrings.Period_1W,
            StrategyRoiPeriod.OneMonth => MobileStrings.Period_1M,
            StrategyRoiPeriod.ThreeMonths => MobileStrings.Period_3M,
            StrategyRoiPeriod.SixMonths => MobileStrings.Period_6M,
            StrategyRoiPeriod.OneYear => MobileStrings.Period_1Y,
            _ => throw new ArgumentOutOfRangeException(nameof(strategyRoiPeriod), strategyRoiPeriod, null)
        };
    }

    public static string ToFilterDisplayName(this StrategyRoiPeriod strategyRoiPeriod)
    {
        return strategyRoiPeriod switch
        {
            StrategyRoiPeriod.All => MobileStrings.All,
            StrategyRoiPeriod.OneDay => MobileStrings.OneDay,
            StrategyRoiPeriod.OneWeek => MobileStrings.OneWeek,
            StrategyRoiPeriod.OneMonth => MobileStrings.OneMonth,
            StrategyRoiPeriod.ThreeMonths => MobileStrings.ThreeMonths,
            StrategyRoiPeriod.SixMonths => MobileStrings.SixMonths,
            StrategyRoiPeriod.OneYear => MobileStrings.OneYear,
            _ => throw new ArgumentOutOfRangeException(nameof(strategyRoiPeriod), strategyRoiPeriod, null)
        };
    }

    /// <summary>
    /// Compares against the filter strings in enum order with exact, case-sensitive == comparison
    /// and returns the first match, so if two resources held identical text the earlier period
    /// would win. Any unmatched text ends in an ArgumentException whose message is the value
    /// itself.
    /// </summary>
    public static StrategyRoiPeriod ToStrategyRoiPeriod(this string value)
    {
        if (value == MobileStrings.All)
        {
            return StrategyRoiPeriod.All;
        }
        if (value == MobileStrings.OneDay)
        {
            return StrategyRoiPeriod.OneDay;
        }
        if (value == MobileStrings.OneWeek)
        {
            return StrategyRoiPeriod.OneWeek;
        }
        if (value == MobileStrings.OneMonth)
        {
            return StrategyRoiPeriod.OneMonth;
        }
        if (value == MobileStrings.ThreeMonths)
        {
            return StrategyRoiPeriod.ThreeMonths;
        }
        if (value == MobileStrings.SixMonths)
        {
            return StrategyRoiPeriod.SixMonths;
        }
        if (value == MobileStrings.OneYear)
        {
            return StrategyRoiPeriod.OneYear;
        }

        throw new ArgumentException(value);
    }
}
