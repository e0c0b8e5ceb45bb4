/*
 * Minimum follower count thresholds numbered 0 to 5; All is a second name for FromZero, so both
 * are 0.
 */
namespace Mobile.Domain.Copy.StrategyProviders.Filter.Options
{
    public enum StrategyFollowersAmount : int
    {
        FromZero,
        FromTen,
        FromFifty,
        FromOneHundred,
        FromTwoHundredAndFifty,
        FromFiveHundred,
        All = FromZero,
    }
}
