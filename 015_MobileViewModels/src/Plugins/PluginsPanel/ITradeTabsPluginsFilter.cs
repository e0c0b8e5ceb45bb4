using System;
using Mobile.Domain.Plugin;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface ITradeTabsPluginsFilter
{
    bool MatchesTheFilter(IPluginInfo item);
    event Action Changed;
}
