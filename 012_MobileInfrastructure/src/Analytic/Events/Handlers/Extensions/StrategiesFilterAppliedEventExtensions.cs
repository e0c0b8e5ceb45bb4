/*
 * Formats each filter field of a StrategiesFilterAppliedEvent into a short text for analytics.
 * Each switch maps the options it lists and sends every other value, including the no-limit
 * option, to all.
 */
using Mobile.Domain.Analytic.Events.Copy;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.Extensions;

/// <summary>
/// The strategy filter's choices as the analytics event names them: "all" for no limit, else the
/// lower bound ("5%", "10k", "1m") or the period ("1w", "3m").
/// </summary>
public static class StrategiesFilterAppliedEventExtensions
{
    /// <summary>
    /// Any account type other than Demo or Live becomes all.
    /// </summary>
    public static string GetFormattedAccountType(this StrategiesFilterAppliedEvent e) => e.AccountType switch
    {
        StrategyProviderAccountType.Demo => "demo",
        StrategyProviderAccountType.Live => "live",
        _ => "all"
    };

    /// <summary>
    /// Age gives a minimum period. For example, MoreThanOneMonth becomes 1m, which here means one
    /// month.
    /// </summary>
    public static string GetFormattedAge(this StrategiesFilterAppliedEvent e) => e.Age switch
    {
        StrategyAge.MoreThanOneWeek => "1w",
        StrategyAge.MoreThanOneMonth => "1m",
        StrategyAge.MoreThanThreeMonths => "3m",
        StrategyAge.MoreThanSixMonths => "6m",
        StrategyAge.MoreThanOneYear => "1y",
        _ => "all"
    };

    /// <summary>
    /// Here m stands for months, as in age, whereas in funds 1m stands for one million, so the same
    /// text means different things by field.
    /// </summary>
    public static string GetFormattedRoiPeriod(this StrategiesFilterAppliedEvent e) => e.RoiPeriod switch
    {
        StrategyRoiPeriod.OneDay => "1d",
        StrategyRoiPeriod.OneWeek => "1w",
        StrategyRoiPeriod.OneMonth => "1m",
        StrategyRoiPeriod.ThreeMonths => "3m",
        StrategyRoiPeriod.SixMonths => "6m",
        StrategyRoiPeriod.OneYear => "1y",
        _ => "all"
    };

    /// <summary>
    /// Roi gives the lower bound as a percent. MoreThanZeroPercent becomes 0%, which is distinct
    /// from all, the no-limit value.
    /// </summary>
    public static string GetFormattedRoi(this StrategiesFilterAppliedEvent e) => e.Roi switch
    {
        StrategyRoi.MoreThanZeroPercent => "0%",
        StrategyRoi.MoreThanFivePercents => "5%",
        StrategyRoi.MoreThanTenPercents => "10%",
        StrategyRoi.MoreThanFifteenPercents => "15%",
        StrategyRoi.MoreThanTwentyFiveFivePercents => "25%",
        StrategyRoi.MoreThanFiftyPercents => "50%",
        _ => "all"
    };

    /// <summary>
    /// Follower bounds are plain counts with no suffix, so FromFifty becomes 50.
    /// </summary>
    public static string GetFormattedFollowersAmount(this StrategiesFilterAppliedEvent e) => e.FollowersAmount switch
    {
        StrategyFollowersAmount.FromTen => "10",
        StrategyFollowersAmount.FromFifty => "50",
        StrategyFollowersAmount.FromOneHundred => "100",
        StrategyFollowersAmount.FromTwoHundredAndFifty => "250",
        StrategyFollowersAmount.FromFiveHundred => "500",
        _ => "all"
    };

    /// <summary>
    /// Funds use k for thousands and m for millions, so FromFiftyThousand becomes 50k and
    /// FromOneMillion becomes 1m.
    /// </summary>
    public static string GetFormattedFundsInManagement(this StrategiesFilterAppliedEvent e) => e.FundsInManagement switch
    {
        StrategyFundsInManagement.FromOneThousand => "1k",
        StrategyFundsInManagement.FromTenThousand => "10k",
        StrategyFundsInManagement.FromFiftyThousand => "50k",
        StrategyFundsInManagement.FromOneHundredThousand => "100k",
        StrategyFundsInManagement.FromFiveHundredThousand => "500k",
        StrategyFundsInManagement.FromOneMillion => "1m",
        _ => "all"
    };
}
