/*
 * Snapshots strategy-provider filter settings as a positional record, so two snapshots with equal
 * members compare equal. ToImmutable reads each property of any IStrategyProvidersFilterSettings
 * once, so later edits to the source object do not alter the snapshot.
 */
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;

namespace Mobile.Domain.Copy.StrategyProviders.Filter;

public record ImmutableStrategyProvidersFilterSettings(
    StrategyProviderAccountType AccountType,
    StrategyAge Age, 
    StrategyRoi Roi,
    StrategyRoiPeriod RoiPeriod,
    StrategyFollowersAmount FollowersAmount,
    StrategyFundsInManagement FundsInManagement,
    StrategyProvidersSortingType SortingType,
    string SearchText,
    decimal CommissionRate,
    decimal ManagementFee,
    decimal PerformanceFee) : IStrategyProvidersFilterSettings;

public static class StrategyProvidersFilterSettingsExtensions
{
    /// <summary>
    /// Arguments are positional, so a member added to the interface and record must be passed here
    /// in the record's parameter order.
    /// </summary>
    public static ImmutableStrategyProvidersFilterSettings ToImmutable(
        this IStrategyProvidersFilterSettings strategyProvidersFilterSettings)
    {
        return new ImmutableStrategyProvidersFilterSettings(
            strategyProvidersFilterSettings.AccountType, 
            strategyProvidersFilterSettings.Age, 
            strategyProvidersFilterSettings.Roi, 
            strategyProvidersFilterSettings.RoiPeriod, 
            strategyProvidersFilterSettings.FollowersAmount, 
            strategyProvidersFilterSettings.FundsInManagement, 
            strategyProvidersFilterSettings.SortingType, 
            strategyProvidersFilterSettings.SearchText,
            strategyProvidersFilterSettings.CommissionRate,
            strategyProvidersFilterSettings.ManagementFee,
            strategyProvidersFilterSettings.PerformanceFee);
    }
}
