using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

/// <summary>
/// The followers chart of a strategy's followers card: its days' follower counts averaged by month, from the strategy's
/// creation on.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IStrategyProviderFollowersChartViewModel))]
public sealed class StrategyProviderFollowersChartViewModel : ViewModel, IStrategyProviderFollowersChartViewModel
{
    public StrategyProviderFollowersChartViewModel(IStrategyProviderFollowersChart followersChart, IStrategyProviderDetails details,
        IStrategyProviderAverageFollowersCalculator averageFollowersCalculator)
    {
        Months = averageFollowersCalculator.CalculateMonths(followersChart, details.CreationUtcTime);
    }

    public IReadOnlyList<IStrategyProviderFollowersChartMonth> Months { get; }
}
