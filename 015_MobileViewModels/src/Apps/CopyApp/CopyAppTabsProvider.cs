using System;
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.CopyApp;

/// <summary>
/// The copy app's tabs, made once and registered with the active-tab registry; Dispose unregisters
/// and disposes them. Of the copy app's tab kinds only the copying tab is written here.
/// </summary>
[Export(typeof(ICopyAppTabsProvider))]
public class CopyAppTabsProvider : ICopyAppTabsProvider
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;

    public CopyAppTabsProvider(IActiveTabViewModelRegistry activeTabViewModelRegistry, Func<ICopyingTabViewModel> copyingTabViewModelFactory)
    {
        _activeTabViewModelRegistry = activeTabViewModelRegistry;
        Tabs = new ITabViewModel[] { copyingTabViewModelFactory() };
        _activeTabViewModelRegistry.RegisterAll(Tabs);
    }

    public ITabViewModel[] Tabs { get; }

    public void Dispose()
    {
        _activeTabViewModelRegistry.UnregisterAndDisposeAll(Tabs);
    }
}
