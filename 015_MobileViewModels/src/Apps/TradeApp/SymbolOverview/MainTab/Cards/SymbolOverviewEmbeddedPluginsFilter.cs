/*
 * Keeps only plugins flagged for embedded display in the symbol overview; one shared container
 * instance serves as the item filter for plugin repository collections.
 */
using System;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections.Filtering;
using Core.Container;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

[Export(InstanceKind.Singleton, typeof(ISymbolOverviewEmbeddedPluginsFilter))]
public class SymbolOverviewEmbeddedPluginsFilter : ISymbolOverviewEmbeddedPluginsFilter, IRepositoryItemsFilter<IPluginInfo>
{
    public bool MatchesTheFilter(IPluginInfo item)
    { 
        // The result depends only on this flag of the plugin.
        return item.ShowInSymbolOverviewEmbedded;
    }

    public event Action? Changed;
}
