/*
 * Composes the follower performance tab from four card view models for general data, ROI chart,
 * trade statistics and strategy provider details, plus navigation to the related strategy
 * provider.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.GeneralCard;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.RoiChartCard;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.TradeStatisticsCard;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance;

public interface IFollowerPerformanceTabViewModel : ITabViewModel
{
    IFollowerGeneralCardViewModel GeneralCardViewModel { get; }

    IFollowerRoiCardViewModel RoiCardViewModel { get; }

    IFollowerTradeStatisticCardViewModel TradeStatisticCardViewModel { get; }

    IStrategyProviderDetailsCardViewModel StrategyProviderDetailsCardViewModel { get; }

    /// <summary>
    /// Paired with CanNavigateToRelatedStrategyProvider, which reports whether this navigation is
    /// available.
    /// </summary>
    IMobileCommand NavigateToRelatedStrategyProviderCommand { get; }

    bool CanNavigateToRelatedStrategyProvider { get; }
}
