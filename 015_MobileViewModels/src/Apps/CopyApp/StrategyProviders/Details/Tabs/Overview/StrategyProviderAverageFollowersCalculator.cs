/*
 * Turns a provider's daily follower counts into one average per calendar month, starting from the
 * later of the first chart day and the strategy's creation time and running up to the current
 * month. The current time is read once in the constructor, taken from server time when it is
 * available and from local UTC otherwise, and every later calculation uses that stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Time;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Time;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

[Export(InstanceKind.Singleton, typeof(IStrategyProviderAverageFollowersCalculator))]
public class StrategyProviderAverageFollowersCalculator: IStrategyProviderAverageFollowersCalculator
{
    private readonly DateTime _utcNow;

    public StrategyProviderAverageFollowersCalculator(ITimeService timeService, ILocalTimeService localTimeService)
    {
        _utcNow = timeService.ServerUtcNow ?? localTimeService.LocalUtcNow;
    }

    public IReadOnlyList<IStrategyProviderFollowersChartMonth> CalculateMonths(IStrategyProviderFollowersChart followersChart, DateTime strategyCreationUtcTime)
    {
        var months = new List<IStrategyProviderFollowersChartMonth>();
        var firstDay = followersChart.Days.Count > 0 ? followersChart.Days.Min(day => day.DayUtc) : _utcNow;
        // With no chart days, firstDay falls back to now, so months start at now, or at creation
        // if that is later; each step adds one month until passing now.
        for (var month = (firstDay < strategyCreationUtcTime ? strategyCreationUtcTime : firstDay).TruncateToMonth(); month <= _utcNow; month = month.AddMonths(1))
            months.Add(new StrategyProviderFollowersChartMonth(month, CalculateFollowersAverageCount(month, followersChart.Days, strategyCreationUtcTime)));
        return months;
    }

    private long CalculateFollowersAverageCount(DateTime month, IReadOnlyList<IStrategyProviderFollowersChartDay> followersChartDays, DateTime strategyCreationUtcTime)
    {
        var followersChartDaysOfMonth = followersChartDays
                                        .Where(record => record.DayUtc.TruncateToMonth() == month)
                                        .ToList();

        if (!followersChartDaysOfMonth.Any())
            return 0;

        var daysInMonth = GetDaysInMonth(month, strategyCreationUtcTime);

        // A month with no records gives 0. Otherwise the sum is divided by the day count and
        // rounded up: 45 followers over a 30-day month gives 1.5, which becomes 2.
        return (long)Math.Ceiling(followersChartDaysOfMonth.Sum(day => day.FollowersCount) / Convert.ToDecimal(daysInMonth));
    }

    /// <summary>
    /// Counts the days a month actually covered. With creation on 10 March and now 20 May, March
    /// gives 31-10=21, April gives 30 and May gives 20. Creation on 5 May with now 20 May gives 15,
    /// and creation today gives 1.
    /// </summary>
    private int GetDaysInMonth(DateTime month, DateTime strategyCreationUtcTime)
    {
        if (strategyCreationUtcTime.Date == _utcNow.Date)
            return 1;

        if (strategyCreationUtcTime.TruncateToMonth() == _utcNow.TruncateToMonth())
            return _utcNow.Day - strategyCreationUtcTime.Day;

        if (month == strategyCreationUtcTime.TruncateToMonth())
            return Math.Max(1, month.GetDaysInMonth() - strategyCreationUtcTime.Day);

        if (month == _utcNow.TruncateToMonth())
            return _utcNow.Day;

        return month.GetDaysInMonth();
    }
}
