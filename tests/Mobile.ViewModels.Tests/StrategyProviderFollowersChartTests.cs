/*
 * Runs the followers chart view model over a real average calculator whose server time is fixed at
 * noon UTC on 10 December. Each test feeds daily counts of 3 and a creation date, then compares
 * the months and averages the chart builds.
 */
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Time;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A strategy's followers chart averages its days' follower counts by month, from the month of the strategy's creation (or
/// the chart's first day, if later) to the current one; a month is averaged over its days that the strategy existed.
/// </summary>
public class StrategyProviderFollowersChartTests
{
    [Fact]
    public void The_chart_averages_the_followers_of_each_month_since_the_strategy_began()
    {
        var now = new DateTime(2026, 12, 10, 12, 0, 0, DateTimeKind.Utc);
        var calculator = new StrategyProviderAverageFollowersCalculator(Stub.Of<ITimeService>(("ServerUtcNow", (DateTime?)now)), Stub.Of<ILocalTimeService>());
        // Forty days from 1 November run to 10 December. November's 30 days sum to 90, yet the
        // expected average is 9 because only the days from the creation date on the 20th count;
        // December's ten days average 3.
        var days = Enumerable.Range(0, 40).Select(i => (IStrategyProviderFollowersChartDay)new StrategyProviderFollowersChartDay(new DateTime(2026, 11, 1).AddDays(i), 3)).ToList();
        var details = Stub.Of<IStrategyProviderDetails>(("CreationUtcTime", new DateTime(2026, 11, 20)));

        var chart = new StrategyProviderFollowersChartViewModel(new StrategyProviderFollowerChart(days), details, calculator);

        Assert.Equal([(new DateTime(2026, 11, 1), 9L), (new DateTime(2026, 12, 1), 3L)], chart.Months.Select(m => (m.MonthInUtc, m.FollowersAverageCount)));
    }

    [Fact]
    public void A_strategy_created_on_the_last_day_of_a_past_month_averages_that_month_over_one_day()
    {
        var now = new DateTime(2026, 12, 10, 12, 0, 0, DateTimeKind.Utc);
        var calculator = new StrategyProviderAverageFollowersCalculator(Stub.Of<ITimeService>(("ServerUtcNow", (DateTime?)now)), Stub.Of<ILocalTimeService>());
        // Eleven days from 30 November: November holds one day of 3, averaged over that day alone
        // to 3, and December's ten days also give 3.
        var days = Enumerable.Range(0, 11).Select(i => (IStrategyProviderFollowersChartDay)new StrategyProviderFollowersChartDay(new DateTime(2026, 11, 30).AddDays(i), 3)).ToList();
        var details = Stub.Of<IStrategyProviderDetails>(("CreationUtcTime", new DateTime(2026, 11, 30)));

        var chart = new StrategyProviderFollowersChartViewModel(new StrategyProviderFollowerChart(days), details, calculator);

        Assert.Equal([(new DateTime(2026, 11, 1), 3L), (new DateTime(2026, 12, 1), 3L)], chart.Months.Select(m => (m.MonthInUtc, m.FollowersAverageCount)));
    }
}
