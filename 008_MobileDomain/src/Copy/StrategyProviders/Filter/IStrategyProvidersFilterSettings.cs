/*
 * Read-only snapshot of every filter and sort choice for the strategy provider list: enum
 * thresholds, decimal fee limits, the sorting mode and free search text. There are no setters, so
 * a change is passed on as a whole new settings object through the settings storage.
 */
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;

namespace Mobile.Domain.Copy.StrategyProviders.Filter
{
    public interface IStrategyProvidersFilterSettings
    {
        StrategyProviderAccountType AccountType { get; }
        StrategyAge Age { get; }
        StrategyRoi Roi { get; }
        StrategyRoiPeriod RoiPeriod { get; }
        StrategyFollowersAmount FollowersAmount { get; }
        StrategyFundsInManagement FundsInManagement { get; }
        decimal CommissionRate { get; }
        decimal ManagementFee { get; }
        decimal PerformanceFee { get; }
        StrategyProvidersSortingType SortingType { get; }
        string SearchText { get; }
    }
}
