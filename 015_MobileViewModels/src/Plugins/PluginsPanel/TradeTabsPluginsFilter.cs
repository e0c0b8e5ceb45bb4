/*
 * Singleton filter that accepts a plugin exactly when its ShowInTradeTabs flag is set; this class
 * itself never raises Changed.
 */
using System;
using Core.Container;
using Mobile.Domain.Plugin;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

[Export(InstanceKind.Singleton, typeof(ITradeTabsPluginsFilter))]
public class TradeTabsPluginsFilter : ITradeTabsPluginsFilter
{
    public bool MatchesTheFilter(IPluginInfo item)
        => item.ShowInTradeTabs;

    public event Action Changed;
}
