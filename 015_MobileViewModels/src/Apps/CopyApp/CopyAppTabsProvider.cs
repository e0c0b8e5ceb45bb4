using System;
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.CopyApp;

/// <summary>
/// The copy app's tabs, made once for each copy app page and registered with the active-tab registry; Dispose unregisters
/// and disposes them: the strategies tab, the copying tab, then the favourites tab.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ICopyAppTabsProvider))]
public class CopyAppTabsProvider : ICopyAppTabsProvider
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;

    public CopyAppTabsProvider(IActiveTabViewModelRegistry activeTabViewModelRegistry, Func<IStrategyProvidersTabViewModel> strategyProvidersTabViewModelFactory, Func<ICopyingTabViewModel> copyingTabViewModelFactory,
        Func<IFavoriteStrategyProvidersTabViewModel> favoriteStrategyProvidersTabViewModelFactory)
    {
        _activeTabViewModelRegistry = activeTabViewModelRegistry;
        Tabs = new ITabViewModel[] { strategyProvidersTabViewModelFactory(), copyingTabViewModelFactory(), favoriteStrategyProvidersTabViewModelFactory() };
        _activeTabViewModelRegistry.RegisterAll(Tabs);
    }

    public ITabViewModel[] Tabs { get; }

    public void Dispose()
    {
        _activeTabViewModelRegistry.UnregisterAndDisposeAll(Tabs);
    }
}
