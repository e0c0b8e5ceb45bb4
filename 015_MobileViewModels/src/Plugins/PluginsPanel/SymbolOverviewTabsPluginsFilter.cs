/*
 * Singleton filter that accepts a plugin exactly when its ShowInSymbolOverviewTabs flag is set,
 * keeping no state of its own.
 */
using System;
using Core.Container;
using Mobile.Domain.Plugin;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

[Export(InstanceKind.Singleton, typeof(ISymbolOverviewTabsPluginsFilter))]
public class SymbolOverviewTabsPluginsFilter : ISymbolOverviewTabsPluginsFilter
{
    /// <summary>
    /// A null item throws NullReferenceException.
    /// </summary>
    public bool MatchesTheFilter(IPluginInfo item)
        => item.ShowInSymbolOverviewTabs;

    #pragma warning disable 0067 // The event is never used
    public event Action Changed;
    #pragma warning restore 0067 // The event is never used
}
