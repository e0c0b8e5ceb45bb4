/*
 * Plugin filter for trade tabs, with a match test and a Changed event.
 */
using System;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface ITradeTabsPluginsFilter : IRepositoryItemsFilter<IPluginInfo>
{
    bool MatchesTheFilter(IPluginInfo item);
    event Action Changed;
}
