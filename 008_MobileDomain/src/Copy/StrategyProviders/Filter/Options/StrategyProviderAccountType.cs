/*
 * Account type filter in which Investor equals All (0) and Real equals Live (2).
 */
namespace Mobile.Domain.Copy.StrategyProviders.Filter.Options
{
    public enum StrategyProviderAccountType : int
    {
        All,
        Demo,
        Live,
        Investor = All,
        Real = Live,
    }
}
