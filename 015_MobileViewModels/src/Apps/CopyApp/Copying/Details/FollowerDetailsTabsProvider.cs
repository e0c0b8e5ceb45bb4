/*
 * Builds the three tab view models of a follower's details page from injected factories, giving
 * each the follower that the context holds at construction time. The positions and history tabs
 * receive their loader factories as lambdas, so the tabs create their loaders themselves against
 * the follower captured here. Positions load by the follower's trader login and plant id; history
 * loads by the follower object. The positions tab gets an empty toolbar, and the history tab gets
 * the injected toolbar items provider factory.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Positions;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems;
using Mobile.ViewModels.Apps.CopyApp.Positions;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details;

/// <summary>
/// The tabs of one follower's details page, made once for its context and registered with the
/// active-tab registry; Dispose unregisters and disposes them. In the order of FollowerDetailsTabKind: performance,
/// the positions of the follower's account and its deals, in the copied strategy's deposit currency.
/// </summary>
[Export(InstanceKind.Transient, typeof(IFollowerDetailsTabsProvider))]
public class FollowerDetailsTabsProvider : IFollowerDetailsTabsProvider
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;

    public FollowerDetailsTabsProvider(IFollowerContext followerContext,
        IActiveTabViewModelRegistry activeTabViewModelRegistry,
        Func<IFollowerContext, IFollowerPerformanceTabViewModel> performanceTabViewModelFactory,
        Func<Func<ICopyPositionLoader>, Func<IReadOnlyCollection<IToolbarItemViewModel>>, ICopyPositionsTabViewModel> positionsTabViewModelFactory,
        ICopyFollowerPositionLoaderFactory positionLoaderFactory,
        Func<IStrategyProviderDetails, Func<ICopyDealsLoader>, Func<ICopyDealsHistoryTabViewModelToolbarItemsProvider>, ICopyDealsHistoryTabViewModel> historyTabViewModelFactory,
        ICopyFollowerDealsLoaderFactory dealsLoaderFactory,
        Func<IFollowerDetailsHistoryTabViewModelToolbarItemsProvider> historyTabToolbarItemsProviderFactory)
    {
        _activeTabViewModelRegistry = activeTabViewModelRegistry;
        // Captured once. The lambdas below keep using this follower even if the context's Follower
        // is replaced later.
        var follower = followerContext.Follower;
        // The history tab is given the strategy provider's details at construction, so the
        // follower's strategy provider and its Details are read here, not later.
        Tabs = new ITabViewModel[]
        {
            performanceTabViewModelFactory(followerContext),
            positionsTabViewModelFactory(() => positionLoaderFactory.Create(follower.TraderLogin, follower.PlantId), Array.Empty<IToolbarItemViewModel>),
            historyTabViewModelFactory(follower.StrategyProvider.Details.NotNull(), () => dealsLoaderFactory.Create(follower), historyTabToolbarItemsProviderFactory),
        };
        // The registry is handed the same array that Dispose later unregisters and disposes. The
        // tabs are owned by this provider, not by its caller.
        _activeTabViewModelRegistry.RegisterAll(Tabs);
    }

    public ITabViewModel[] Tabs { get; }

    public void Dispose()
    {
        _activeTabViewModelRegistry.UnregisterAndDisposeAll(Tabs);
    }
}
