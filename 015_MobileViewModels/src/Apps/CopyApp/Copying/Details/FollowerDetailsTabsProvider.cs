using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details;

/// <summary>
/// The tabs of one follower's details page, made once for its context and registered with the
/// active-tab registry; Dispose unregisters and disposes them. The positions and history tabs are
/// not made yet: nothing loads a follower's positions or deals.
/// </summary>
[Export(InstanceKind.Transient, typeof(IFollowerDetailsTabsProvider))]
public class FollowerDetailsTabsProvider : IFollowerDetailsTabsProvider
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;

    public FollowerDetailsTabsProvider(IFollowerContext followerContext,
        IActiveTabViewModelRegistry activeTabViewModelRegistry,
        Func<IFollowerContext, IFollowerPerformanceTabViewModel> performanceTabViewModelFactory)
    {
        _activeTabViewModelRegistry = activeTabViewModelRegistry;
        Tabs = new ITabViewModel[] { performanceTabViewModelFactory(followerContext) };
        _activeTabViewModelRegistry.RegisterAll(Tabs);
    }

    public ITabViewModel[] Tabs { get; }

    public void Dispose()
    {
        _activeTabViewModelRegistry.UnregisterAndDisposeAll(Tabs);
    }
}
