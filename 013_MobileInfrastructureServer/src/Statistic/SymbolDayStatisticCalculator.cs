/*
 * Turns per-symbol, per-day trade statistics into one aggregated result in which each metric has
 * an all-sides, a long-side and a short-side value. GetCalculateStatistics first narrows the input
 * to the requested period, then hands the narrowed array to metric functions in groups of three,
 * one each for all, long and short. Each metric is computed from the same filtered array, so the
 * metrics can't drift apart. Max balance drawdown also reads the unfiltered input, to learn the
 * balance at the start of the period. The class has no fields, so calls share no state and need no
 * set order.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Mobile.Domain.Statistic;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Server.Statistic;

/// <summary>
/// Holds no state, so a new instance per resolve costs nothing and concurrent calls can't affect
/// one another.
/// </summary>
[Export(InstanceKind.Transient, typeof(ISymbolDayStatisticCalculator))]
public class SymbolDayStatisticCalculator : ISymbolDayStatisticCalculator
{
    /// <summary>
    /// Returns null in two cases: the input is null, or no entry falls inside the period. Because
    /// the filtered array is never empty past that check, the Min and Max calls further down always
    /// have elements to work on.
    /// </summary>
    public IAggregatedSymbolDayStatistic? GetCalculateStatistics(ISymbolDayStatistic[]? rawAllStatistics, decimal startingBalance, IPeriod? period)
    {
        if (rawAllStatistics == null)
        {
            return null;
        }

        // With a null period the whole input is used unchanged.
        var rawFilteredStatistics = GetRawFilteredStatistics(rawAllStatistics, period);

        if (!rawFilteredStatistics.Any())
        {
            return null;
        }

        // The order of the arguments has to match the constructor's parameter order. All of them
        // are decimal-valued items, so a swap would still compile but would put values in the
        // wrong fields.
        var aggregatedSymbolDayStatistic = new AggregatedSymbolDayStatistic(
            CalculateItem(CalculateNetProfitAll, CalculateNetProfitLong, CalculateNetProfitShort, rawFilteredStatistics),
            CalculateItem(CalculateProfitFactorAll, CalculateProfitFactorLong, CalculateProfitFactorShort, rawFilteredStatistics),
            CalculateItem(CalculateCommissionAll, CalculateCommissionLong, CalculateCommissionShort, rawFilteredStatistics),
            CalculateMaxBalanceDrawdown(rawAllStatistics, startingBalance, period, rawFilteredStatistics),
            CalculateItem(CalculateTotalTradesAll, CalculateTotalTradesLong, CalculateTotalTradesShort, rawFilteredStatistics),
            CalculateItem(CalculateWinningTradesAll, CalculateWinningTradesLong, CalculateWinningTradesShort, rawFilteredStatistics),
            CalculateItem(CalculateLargestWinningTradeAll, CalculateLargestWinningTradeLong, CalculateLargestWinningTradeShort, rawFilteredStatistics),
            CalculateItem(CalculateLosingTradesAll, CalculateLosingTradesLong, CalculateLosingTradesShort, rawFilteredStatistics),
            CalculateItem(CalculateLargestLosingTradeAll, CalculateLargestLosingTradeLong, CalculateLargestLosingTradeShort, rawFilteredStatistics),
            CalculateItem(CalculateAverageTradeAll, CalculateAverageTradeLong, CalculateAverageTradeShort, rawFilteredStatistics),
            CalculateItem(CalculateTotalPipsWonAll, CalculateTotalPipsWonLong, CalculateTotalPipsWonShort, rawFilteredStatistics),
            CalculateItem(CalculateAveragePipsWonPerTradeAll, CalculateAveragePipsWonPerTradeLong, CalculateAveragePipsWonPerTradeShort, rawFilteredStatistics),
            CalculateItem(CalculateAverageTradeDurationAllInSeconds, CalculateAverageTradeDurationLongInSeconds, CalculateAverageTradeDurationShortInSeconds, rawFilteredStatistics),
            CalculateItem(CalculateUsdVolumeTradedAll, CalculateUsdVolumeTradedLong, CalculateUsdVolumeTradedShort, rawFilteredStatistics)
        );
        return aggregatedSymbolDayStatistic;
    }

    /// <summary>
    /// Runs the drawdown walk three times with different net-profit functions. All, long and short
    /// each get their own balance curve, all starting from the same starting balance.
    /// </summary>
    private AggregatedStatisticItem CalculateMaxBalanceDrawdown(ISymbolDayStatistic[] rawAllStatistics, decimal startingBalance, IPeriod? period, ISymbolDayStatistic[] rawFilteredStatistics)
    {
        return new AggregatedStatisticItem(
            CalculateMaxBalanceDrawdown(rawFilteredStatistics, rawAllStatistics, startingBalance, period,
                CalculateNetProfitAll),
            CalculateMaxBalanceDrawdown(rawFilteredStatistics, rawAllStatistics, startingBalance, period,
                CalculateNetProfitLong),
            CalculateMaxBalanceDrawdown(rawFilteredStatistics, rawAllStatistics, startingBalance, period,
                CalculateNetProfitShort)
        );
    }

    /// <summary>
    /// Applies the three functions to the same filtered array and packs the results in all, long,
    /// short order.
    /// </summary>
    private IAggregatedStatisticItem CalculateItem(
        Func<ISymbolDayStatistic[], decimal?> calculateAll, Func<ISymbolDayStatistic[], decimal?> calculateLong,
        Func<ISymbolDayStatistic[], decimal?> calculateShort, ISymbolDayStatistic[] rawFilteredStatistics)
    {
        return new AggregatedStatisticItem(
            calculateAll.Invoke(rawFilteredStatistics),
            calculateLong.Invoke(rawFilteredStatistics),
            calculateShort.Invoke(rawFilteredStatistics)
        );
    }

    /// <summary>
    /// Goes through double, so the result has double precision rather than decimal precision. A
    /// null value passes through as null.
    /// </summary>
    private decimal? DecimalSqrt(decimal? value)
    {
        if (value == null)
        {
            return null;
        }

        return (decimal)Math.Sqrt((double)value.Value);
    }

    /// <summary>
    /// Squares the value rather than raising it to an arbitrary power. A null value passes through
    /// as null.
    /// </summary>
    private decimal? DecimalPow(decimal? value)
    {
        if (value == null)
        {
            return null;
        }

        return value.Value * value.Value;
    }

    private ISymbolDayStatistic[] GetRawFilteredStatistics(ISymbolDayStatistic[] rawAllStatistics,
        IPeriod? period)
    {
        // Both bounds are inclusive and compare the full Date value, time included. The drawdown
        // walk, by contrast, groups by calendar day.
        return PeriodIsNotNullOrEmpty(period) ? rawAllStatistics
            .Where(statistic => statistic.Date >= period.FromDate && statistic.Date <= period.ToDate)
            .ToArray() : rawAllStatistics;
    }

    /// <summary>
    /// Only checks for null; an IPeriod whose dates are equal still counts as present.
    /// NotNullWhen(true) lets the compiler treat period as non-null wherever this returns true.
    /// </summary>
    private static bool PeriodIsNotNullOrEmpty([NotNullWhen(true)] IPeriod? period)
    {
        return period != null;
    }

    private decimal? CalculateUsdVolumeTradedShort(
        IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Unlike the combined total, the per-side volume sums are returned unrounded.
        return rawStatistics.Sum(statistic => statistic.UsdVolumeTradedShort);
    }

    private decimal? CalculateUsdVolumeTradedLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.UsdVolumeTradedLong);
    }

    private decimal? CalculateUsdVolumeTradedAll(ISymbolDayStatistic[] rawStatistics)
    {
        // Adding two nullable sums gives null if either one is null. That case is passed through
        // as null instead of being rounded.
        var usdTradingVolumeAllInUsd = CalculateUsdVolumeTradedLong(rawStatistics) + CalculateUsdVolumeTradedShort(rawStatistics);
        // The result is rounded to two places, away from zero, so 10.005 becomes 10.01.
        return usdTradingVolumeAllInUsd == null ? null : Math.Round(usdTradingVolumeAllInUsd.Value, 2, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// A trade-weighted mean. Each row's average duration is multiplied by that row's trade count,
    /// the products are summed, and the sum is divided by the total trade count.
    /// </summary>
    private decimal? CalculateAverageTradeDurationShortInSeconds(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesShortPerPair = CalculateTotalTradesShort(rawStatistics);
        // Zero trades gives 0 here, while the pips and trade averages return null for the same
        // case.
        if (totalTradesShortPerPair == 0)
        {
            return 0;
        }

        // Example: one row averages 60 s over 2 trades and another 120 s over 1 trade. The sum is
        // 120 + 120 = 240, divided by 3 trades gives 80 s. A plain mean of the two averages would
        // give 90 s.
        var averageTotalTradeDurationShortForAllPairs = rawStatistics.Sum(s =>
            s.AverageTradeDurationShortInSeconds * (s.WinningTradesShort + s.LosingTradesShort));
        return totalTradesShortPerPair == null
            ? null
            : averageTotalTradeDurationShortForAllPairs / totalTradesShortPerPair;
    }

    private decimal? CalculateAverageTradeDurationLongInSeconds(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesLongPerPair = CalculateTotalTradesLong(rawStatistics);
        if (totalTradesLongPerPair == 0)
        {
            return 0;
        }

        // Same weighting as the short side, applied to the long-side counts and averages.
        var averageTotalTradeDurationLongForAllPairs = rawStatistics.Sum(s =>
            s.AverageTradeDurationLongInSeconds * (s.WinningTradesLong + s.LosingTradesLong));
        return totalTradesLongPerPair == null
            ? null
            : averageTotalTradeDurationLongForAllPairs / totalTradesLongPerPair;
    }


    private decimal? CalculateAverageTradeDurationAllInSeconds(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesPerPair = CalculateTotalTradesAll(rawStatistics);
        if (totalTradesPerPair == 0)
        {
            return 0;
        }

        // Each row contributes both sides' weighted durations, so the divisor must be the combined
        // long plus short trade count.
        var averageTotalTradeDurationForAllPairs = rawStatistics.Sum(s =>
            s.AverageTradeDurationLongInSeconds * (s.WinningTradesLong + s.LosingTradesLong) +
            s.AverageTradeDurationShortInSeconds * (s.WinningTradesShort + s.LosingTradesShort));
        return totalTradesPerPair == null
            ? null
            : averageTotalTradeDurationForAllPairs / totalTradesPerPair;
    }

    private decimal? CalculateAveragePipsWonPerTradeShort(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesShortPerPair = CalculateTotalTradesShort(rawStatistics);
        // Nullable Equals is true only when there is a value and it is zero. A null count falls
        // through to the null check below and yields null there, not through this branch.
        if (totalTradesShortPerPair.Equals(0M))
        {
            return null;
        }

        // The total is already rounded to two places before the division, so the average is based
        // on the rounded figure.
        var totalPipsWonShortPerPair = CalculateTotalPipsWonShort(rawStatistics);
        return totalPipsWonShortPerPair == null || totalTradesShortPerPair == null
            ? null
            : (totalPipsWonShortPerPair.Value / totalTradesShortPerPair.Value);
    }

    private decimal? CalculateAveragePipsWonPerTradeLong(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesLongPerPair = CalculateTotalTradesLong(rawStatistics);
        if (totalTradesLongPerPair.Equals(0M))
        {
            return null;
        }

        // Divides rounded long-side pips by the long-side trade count. With zero long trades the
        // method has already returned null.
        var totalPipsWonLongPerPair = CalculateTotalPipsWonLong(rawStatistics);
        return totalPipsWonLongPerPair == null || totalTradesLongPerPair == null
            ? null
            : (totalPipsWonLongPerPair.Value / totalTradesLongPerPair.Value);
    }

    private decimal? CalculateAveragePipsWonPerTradeAll(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesPerPair = CalculateTotalTradesAll(rawStatistics);
        if (totalTradesPerPair.Equals(0M))
        {
            return null;
        }

        // Combined pips divided by combined trades. Example: 30 pips over 4 trades gives 7.5.
        var totalPipsWonAllPair = CalculateTotalPipsWonAll(rawStatistics);
        return totalPipsWonAllPair == null || totalTradesPerPair == null
            ? null
            : (totalPipsWonAllPair.Value / totalTradesPerPair.Value);
    }

    private decimal? CalculateTotalPipsWonShort(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        var totalPipsWonShort = rawStatistics.Sum(statistic => statistic.TotalPipsWonShort);
        // Rounded to two places, away from zero. The average-pips methods reuse this rounded
        // value.
        return Math.Round(totalPipsWonShort, 2, MidpointRounding.AwayFromZero);
    }

    private decimal? CalculateTotalPipsWonLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        var totalPipsWonLong = rawStatistics.Sum(statistic => statistic.TotalPipsWonLong);
        return Math.Round(totalPipsWonLong, 2, MidpointRounding.AwayFromZero);
    }

    private decimal? CalculateTotalPipsWonAll(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Both sides are added per row before summing, then the total is rounded once, so it can
        // differ slightly from adding the two rounded side totals.
        var totalPipsWonAll = rawStatistics.Sum(statistic => statistic.TotalPipsWonLong + statistic.TotalPipsWonShort);
        return Math.Round(totalPipsWonAll, 2, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Mean net profit per trade on the short side. Zero trades gives null rather than 0.
    /// </summary>
    private decimal? CalculateAverageTradeShort(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesShortPerPair = CalculateTotalTradesShort(rawStatistics);
        if (totalTradesShortPerPair.Equals(0M))
        {
            return null;
        }

        var totalNetProfitShortPerPair = CalculateNetProfitShort(rawStatistics);
        return totalNetProfitShortPerPair == null || totalTradesShortPerPair == null
            ? null
            : totalNetProfitShortPerPair.Value / totalTradesShortPerPair.Value;
    }

    /// <summary>
    /// Same as the short side, using long-side net profit and long-side trade count.
    /// </summary>
    private decimal? CalculateAverageTradeLong(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesLongPerPair = CalculateTotalTradesLong(rawStatistics);
        if (totalTradesLongPerPair.Equals(0M))
        {
            return null;
        }

        var totalNetProfitLongPerPair = CalculateNetProfitLong(rawStatistics);
        return totalNetProfitLongPerPair == null || totalTradesLongPerPair == null
            ? null
            : totalNetProfitLongPerPair.Value / totalTradesLongPerPair.Value;
    }

    /// <summary>
    /// Example: a net profit of 150 over 6 trades gives 25.
    /// </summary>
    private decimal? CalculateAverageTradeAll(ISymbolDayStatistic[] rawStatistics)
    {
        var totalTradesPerPair = CalculateTotalTradesAll(rawStatistics);
        if (totalTradesPerPair.Equals(0M))
        {
            return null;
        }

        var totalNetProfitAllPair = CalculateNetProfitAll(rawStatistics);
        return totalNetProfitAllPair == null || totalTradesPerPair == null
            ? null
            : totalNetProfitAllPair.Value / totalTradesPerPair.Value;
    }

    private decimal? CalculateLargestLosingTradeShort(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Uses Min because the smallest value is taken as the largest loss.
        return rawStatistics.Min(statistic => statistic.LargestLosingTradeShort);
    }

    private decimal? CalculateLargestLosingTradeLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Min(statistic => statistic.LargestLosingTradeLong);
    }

    private decimal? CalculateLargestLosingTradeAll(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Each row first picks the lower of its long and short value, then the lowest across rows
        // is kept. When the comparison is false, including on a tie, the short value is taken.
        return rawStatistics.Min(statistic =>
            statistic.LargestLosingTradeLong < statistic.LargestLosingTradeShort
            ? statistic.LargestLosingTradeLong
            : statistic.LargestLosingTradeShort);
    }

    private decimal? CalculateLosingTradesShort(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.LosingTradesShort);
    }

    private decimal? CalculateLosingTradesLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.LosingTradesLong);
    }

    private decimal? CalculateLosingTradesAll(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Both sides' losing counts are added per row before the sum.
        return rawStatistics.Sum(statistic => statistic.LosingTradesLong + statistic.LosingTradesShort);
    }

    private decimal? CalculateLargestWinningTradeShort(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // The highest value across all filtered rows is taken as the largest win.
        return rawStatistics.Max(statistic => statistic.LargestWinningTradeShort);
    }

    private decimal? CalculateLargestWinningTradeLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Max(statistic => statistic.LargestWinningTradeLong);
    }

    private decimal? CalculateLargestWinningTradeAll(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Mirrors the losing case: the per-row higher value wins, and the short value is taken
        // when the comparison is false.
        return rawStatistics.Max(statistic =>
            statistic.LargestWinningTradeLong > statistic.LargestWinningTradeShort
            ? statistic.LargestWinningTradeLong
            : statistic.LargestWinningTradeShort);
    }

    private decimal? CalculateWinningTradesShort(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.WinningTradesShort);
    }

    private decimal? CalculateWinningTradesLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.WinningTradesLong);
    }

    private decimal? CalculateWinningTradesAll(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Both sides' winning counts are added per row before the sum.
        return rawStatistics.Sum(statistic => statistic.WinningTradesLong + statistic.WinningTradesShort);
    }

    /// <summary>
    /// A trade count is winning plus losing trades. The averages and profit factors above rely on
    /// this sum as their divisor or zero test.
    /// </summary>
    private decimal? CalculateTotalTradesShort(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.WinningTradesShort + statistic.LosingTradesShort);
    }

    private decimal? CalculateTotalTradesLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.WinningTradesLong + statistic.LosingTradesLong);
    }

    private decimal? CalculateTotalTradesAll(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Adds all four counts per row, so the result equals the long total plus the short total.
        return rawStatistics.Sum(statistic =>
            statistic.WinningTradesLong + statistic.LosingTradesLong
            + statistic.WinningTradesShort + statistic.LosingTradesShort);
    }

    private decimal? CalculateCommissionShort(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.CommissionShort);
    }

    private decimal? CalculateCommissionLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.CommissionLong);
    }

    private decimal? CalculateCommissionAll(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Commission for both sides is added per row before summing.
        return rawStatistics.Sum(statistic => statistic.CommissionLong + statistic.CommissionShort);
    }

    /// <summary>
    /// The profit factor is summed gains divided by summed losses, and the sign is flipped. For
    /// example, gains of 300 and losses summed to −100 give −(300 / −100) = 3.
    /// </summary>
    private decimal? CalculateProfitFactorShort(ISymbolDayStatistic[] rawStatistics)
    {
        var negativeNetProfitShort = rawStatistics.Sum(statistic => statistic.NegativeNetProfitShort);
        // Without losses the ratio is undefined, so null is returned instead of dividing by zero.
        if (negativeNetProfitShort.Equals(0M))
        {
            return null;
        }

        var positiveNetProfitShort = rawStatistics.Sum(statistic => statistic.PositiveNetProfitShort);
        return -(positiveNetProfitShort / negativeNetProfitShort);
    }

    private decimal? CalculateProfitFactorLong(ISymbolDayStatistic[] rawStatistics)
    {
        var negativeNetProfitLong = rawStatistics.Sum(statistic => statistic.NegativeNetProfitLong);
        if (negativeNetProfitLong.Equals(0M))
        {
            return null;
        }

        var positiveNetProfitLong = rawStatistics.Sum(statistic => statistic.PositiveNetProfitLong);
        return -(positiveNetProfitLong / negativeNetProfitLong);
    }

    /// <summary>
    /// Both sides' gains and losses are pooled before the ratio is taken, which is not the same as
    /// averaging the long and short factors.
    /// </summary>
    private decimal? CalculateProfitFactorAll(ISymbolDayStatistic[] rawStatistics)
    {
        var negativeNetProfitAll = rawStatistics
            .Sum(statistic => statistic.NegativeNetProfitLong + statistic.NegativeNetProfitShort);
        if (negativeNetProfitAll.Equals(0M))
        {
            return null;
        }

        var positiveNetProfitAll = rawStatistics
            .Sum(statistic => statistic.PositiveNetProfitLong + statistic.PositiveNetProfitShort);
        return -(positiveNetProfitAll / negativeNetProfitAll);
    }

    private decimal? CalculateNetProfitShort(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // Net profit is the sum of the positive and negative parts. The profit factor's sign flip
        // shows the negative part is kept below zero.
        return rawStatistics.Sum(statistic => statistic.PositiveNetProfitShort + statistic.NegativeNetProfitShort);
    }

    private decimal? CalculateNetProfitLong(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        return rawStatistics.Sum(statistic => statistic.PositiveNetProfitLong + statistic.NegativeNetProfitLong);
    }

    private decimal? CalculateNetProfitAll(IEnumerable<ISymbolDayStatistic> rawStatistics)
    {
        // These sums are also the per-day step functions of the drawdown walk, both for the
        // pre-period balance and for each day's change.
        return rawStatistics.Sum(statistic =>
            statistic.PositiveNetProfitLong + statistic.NegativeNetProfitLong + statistic.PositiveNetProfitShort +
            statistic.NegativeNetProfitShort);
    }

    /// <summary>
    /// Returns the deepest peak-to-trough fall of the running balance as a percentage, rounded to
    /// two places.
    /// </summary>
    private decimal? CalculateMaxBalanceDrawdown(IEnumerable<ISymbolDayStatistic> rawFilteredStatistics, IEnumerable<ISymbolDayStatistic> rawAllStatistics,
        decimal startingBalance, IPeriod? period, Func<IEnumerable<ISymbolDayStatistic>, decimal?> calculateNetProfit)
    {
        // A period shorter than one day yields null, even when there is data for it.
        if (PeriodIsNotNullOrEmpty(period) && (period.ToDate - period.FromDate).TotalDays < 1)
        {
            return null;
        }

        var currentBalance = startingBalance;
        // Net profit of every row dated before the period start is added to the starting balance,
        // so the walk begins from the balance at the period start. With no period, the starting
        // balance is used as given.
        if (PeriodIsNotNullOrEmpty(period))
        {
            var pastStatistics = rawAllStatistics.Where(statistic => statistic.Date < period.FromDate);
            var pastNetProfit = calculateNetProfit.Invoke(pastStatistics);
            if (pastNetProfit == null)
            {
                return null;
            }

            currentBalance += pastNetProfit.Value;
        }

        var historicMaxBalance = currentBalance;
        var tmpBalance = currentBalance;
        var historicMaxBalanceDrawdown = 0M;

        // GroupBy keeps the order in which keys first appear, so sorting first makes the groups
        // come out in ascending day order. Rows with different times on the same calendar day
        // share one step.
        var statisticsGroupedByDate = rawFilteredStatistics
            .OrderBy(s => s.Date).GroupBy(statistic => statistic.Date.Date);
        foreach (var dateStatistics in statisticsGroupedByDate)
        {
            var netProfit = calculateNetProfit.Invoke(dateStatistics);
            if (netProfit == null)
            {
                return null;
            }

            tmpBalance += netProfit.Value;

            // A new or equal high moves the peak up, and drawdown is measured only on days that
            // close below the peak.
            if (tmpBalance >= historicMaxBalance)
            {
                historicMaxBalance = tmpBalance;
            }
            else
            {
                // The ratio below divides by the peak, so a zero peak makes the whole result null
                // instead of throwing.
                if (historicMaxBalance.Equals(0M))
                {
                    return null;
                }

                // Example: start at 1000, +200 gives a peak of 1200, then −300 gives 900, so (1 −
                // 900/1200) × 100 = 25. A later day at 1000 gives 16.67, and 25 stays the maximum.
                var maxBalanceDrawdown = (1M - tmpBalance / historicMaxBalance) * 100M;
                // A balance below zero would push the figure past 100. For example, a peak of 100
                // and a balance of −50 gives 150, which is capped at 100.
                if (maxBalanceDrawdown > 100M)
                {
                    maxBalanceDrawdown = 100M;
                }

                historicMaxBalanceDrawdown = historicMaxBalanceDrawdown > maxBalanceDrawdown ? historicMaxBalanceDrawdown : maxBalanceDrawdown;
            }
        }

        // If the balance never falls below its peak, the result is 0.
        return Math.Round(historicMaxBalanceDrawdown, 2, MidpointRounding.AwayFromZero);
    }
}
