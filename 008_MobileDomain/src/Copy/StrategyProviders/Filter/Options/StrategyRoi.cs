/*
 * ROI thresholds from Any (0) through MoreThanFiftyPercents (6); All is a second name for Any, so
 * parsing either name yields 0.
 */
namespace Mobile.Domain.Copy.StrategyProviders.Filter.Options
{
    public enum StrategyRoi : int
    {
        Any,
        MoreThanZeroPercent,
        MoreThanFivePercents,
        MoreThanTenPercents,
        MoreThanFifteenPercents,
        MoreThanTwentyFiveFivePercents,
        MoreThanFiftyPercents,
        All = Any,
    }
}
