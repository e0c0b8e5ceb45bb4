/*
 * Filter for plugin infos that can test a single item directly and raises Changed when its
 * criteria change.
 */
using System;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections.Filtering;
using Core.Container;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewEmbeddedPluginsFilter : IRepositoryItemsFilter<IPluginInfo>
{
    bool MatchesTheFilter(IPluginInfo item);
    event Action? Changed;
}
