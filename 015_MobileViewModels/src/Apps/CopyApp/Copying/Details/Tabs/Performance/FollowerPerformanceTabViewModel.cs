/*
 * Builds its cards once in the constructor from the follower the context holds at that moment, so
 * the cards keep that follower object. The strategy details card reads a StrategyProviderContext
 * created here around the follower's strategy provider, and this tab disposes it along with the
 * cards. The navigate command pushes the strategy provider's details page by id and is enabled
 * through CanNavigateToRelatedStrategyProvider, which reads the context's current follower on each
 * query.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.GeneralCard;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.RoiChartCard;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.TradeStatisticsCard;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Context;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance;

/// <summary>
/// The follower's performance: its general, ROI chart and trade statistic cards and the copied
/// strategy's details card, made for the context's follower and disposed with the tab, and the way
/// to the strategy's own page.
/// </summary>
[Export(InstanceKind.Transient, typeof(IFollowerPerformanceTabViewModel))]
public sealed class FollowerPerformanceTabViewModel : TabViewModel, IFollowerPerformanceTabViewModel
{
    private readonly IFollowerContext _followerContext;
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Wraps the strategy provider of the follower present at construction. This tab creates and
    /// disposes it, but it does not dispose the follower context.
    /// </summary>
    private readonly StrategyProviderContext _strategyProviderContext;

    public FollowerPerformanceTabViewModel(IFollowerContext followerContext,
        Func<Domain.Copy.Followers.IFollower, IFollowerGeneralCardViewModel> generalCardFactory,
        Func<Domain.Copy.Followers.IFollower, IFollowerRoiCardViewModel> roiCardFactory,
        Func<Domain.Copy.Followers.IFollower, IFollowerTradeStatisticCardViewModel> tradeStatisticCardFactory,
        Func<Domain.Copy.StrategyProviders.IStrategyProviderContext, IStrategyProviderDetailsCardViewModel> strategyProviderDetailsCardFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        INavigationService navigationService)
    {
        _followerContext = followerContext;
        _navigationService = navigationService;
        // The constructor reads Follower and its StrategyProvider directly, so both must be
        // non-null when the tab is built.
        _strategyProviderContext = new StrategyProviderContext(followerContext.Follower.StrategyProvider);
        GeneralCardViewModel = generalCardFactory(followerContext.Follower);
        RoiCardViewModel = roiCardFactory(followerContext.Follower);
        TradeStatisticCardViewModel = tradeStatisticCardFactory(followerContext.Follower);
        StrategyProviderDetailsCardViewModel = strategyProviderDetailsCardFactory(_strategyProviderContext);
        // CanExecute re-reads CanNavigateToRelatedStrategyProvider each time it is queried.
        NavigateToRelatedStrategyProviderCommand = mobileRelayCommandFactory.Create(NavigateToRelatedStrategyProvider, () => CanNavigateToRelatedStrategyProvider);
    }

    public override string Title => MobileStrings.Performance;

    public override string AnalyticScreenId => "FollowerPerformance";

    public IFollowerGeneralCardViewModel GeneralCardViewModel { get; }

    public IFollowerRoiCardViewModel RoiCardViewModel { get; }

    public IFollowerTradeStatisticCardViewModel TradeStatisticCardViewModel { get; }

    public IStrategyProviderDetailsCardViewModel StrategyProviderDetailsCardViewModel { get; }

    public IMobileCommand NavigateToRelatedStrategyProviderCommand { get; }

    /// <summary>
    /// The strategy's page needs the strategy's details.
    /// </summary>
    public bool CanNavigateToRelatedStrategyProvider => _followerContext.Follower?.StrategyProvider?.Details != null;

    /// <summary>
    /// Uses the current follower's strategy provider id, which can differ from the one wrapped in
    /// _strategyProviderContext if the context's follower has been replaced.
    /// </summary>
    private void NavigateToRelatedStrategyProvider()
    {
        _navigationService.Push(typeof(StrategyProviderDetailsTabbedViewModel),
            StrategyProviderDetailsTabbedViewModelParameters.Create(_followerContext.Follower.StrategyProvider.Id));
    }

    /// <summary>
    /// The details card is disposed before the StrategyProviderContext it was built with, and the
    /// base runs last.
    /// </summary>
    public override void Dispose()
    {
        GeneralCardViewModel.Dispose();
        RoiCardViewModel.Dispose();
        TradeStatisticCardViewModel.Dispose();
        StrategyProviderDetailsCardViewModel.Dispose();
        NavigateToRelatedStrategyProviderCommand.Dispose();
        _strategyProviderContext.Dispose();
        base.Dispose();
    }
}
