using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.Positions;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

/// <summary>
/// The overview's tabs for one symbol context: the main tab (its quick-trade variant while quick trade is on, else the
/// regular one; it gets the plugin id to scroll to), the symbol's positions, its price alerts and its closed deals. Owns and disposes them.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISymbolOverviewTabsProvider))]
public sealed class SymbolOverviewTabsProvider : ISymbolOverviewTabsProvider
{
	public SymbolOverviewTabsProvider(
		ISymbolContext symbolContext,
		long? pluginId,
		IQuickTradeService quickTradeService,
		Func<ISymbolContext, long?, ISymbolOverviewQuickTradeMainTabViewModel> quickTradeMainTabViewModelFactory,
		Func<ISymbolContext, long?, ISymbolOverviewRegularTradeMainTabViewModel> regularTradeMainTabViewModelFactory,
		Func<ISymbolContext, SymbolPositionsTabViewModel> positionsTabViewModelFactory,
		Func<ISymbolContext, SymbolPriceAlertsTabViewModel> priceAlertsTabViewModelFactory,
		Func<ISymbolContext, SymbolHistoryTabViewModel> historyTabViewModelFactory)
	{
		ISymbolOverviewMainTabViewModelBase mainTab = quickTradeService.IsQuickTradeModeAllowed && quickTradeService.IsQuickTradeEnabled
			? quickTradeMainTabViewModelFactory(symbolContext, pluginId)
			: regularTradeMainTabViewModelFactory(symbolContext, pluginId);
		Tabs =
		[
			mainTab,
			positionsTabViewModelFactory(symbolContext),
			priceAlertsTabViewModelFactory(symbolContext),
			historyTabViewModelFactory(symbolContext),
		];
	}

	public ITabViewModel[] Tabs { get; }

	public void Dispose()
	{
		foreach (var tab in Tabs)
		{
			tab.Dispose();
		}
	}
}
