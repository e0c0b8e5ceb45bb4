using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.Positions;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

/// <summary>
/// The tab kinds that the overview's tabs provider gives a tab for. Both main tab variants derive from
/// ISymbolOverviewMainTabViewModelBase, so the Overview (Trade) kind finds either.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISymbolOverviewTabKindToViewModelTypeDictionary))]
public sealed class SymbolOverviewTabKindToViewModelTypeDictionary : ISymbolOverviewTabKindToViewModelTypeDictionary
{
	public Dictionary<SymbolOverviewTabs, Type> Create() => new()
	{
		[SymbolOverviewTabs.Overview] = typeof(ISymbolOverviewMainTabViewModelBase),
		[SymbolOverviewTabs.Positions] = typeof(SymbolPositionsTabViewModel),
		[SymbolOverviewTabs.PriceAlerts] = typeof(SymbolPriceAlertsTabViewModel),
		[SymbolOverviewTabs.History] = typeof(SymbolHistoryTabViewModel),
	};
}
