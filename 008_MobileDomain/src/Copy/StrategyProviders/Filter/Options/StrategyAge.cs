/*
 * Minimum strategy age thresholds; All is a second name for Any, so both are the same value 0.
 */
namespace Mobile.Domain.Copy.StrategyProviders.Filter.Options
{
    public enum StrategyAge : int
    {
        Any,
        MoreThanOneWeek,
        MoreThanOneMonth,
        MoreThanThreeMonths,
        MoreThanSixMonths,
        MoreThanOneYear,
        All = Any,
    }
}
