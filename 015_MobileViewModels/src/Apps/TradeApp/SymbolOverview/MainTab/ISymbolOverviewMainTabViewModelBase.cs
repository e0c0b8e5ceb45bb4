/*
 * Shared contract for the symbol overview's main tab. The tab tracks its active state, owns an
 * action button and initializes asynchronously. It exposes the chart, sentiment, news,
 * description, autochartist, details, trade statistics, market hours, leverage and plugin cards,
 * and the quick trade and regular trade variants each add their own main card.
 */
using Mobile.Domain.Async;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab
{
	public interface ISymbolOverviewMainTabViewModelBase :
		ITabViewModelWithActiveState,
		IActionButtonOwner,
		IAsyncInitialization
	{
		/// <summary>
		/// Each card has its own typed property; the main card is left to the derived contracts.
		/// </summary>
		ISymbolOverviewChartCardViewModel SymbolOverviewChartCardViewModel { get; }
		ISymbolOverviewSentimentsCardViewModel SymbolOverviewSentimentsCardViewModel { get; }
		ISymbolOverviewNewsCardViewModel SymbolOverviewNewsCardViewModel { get; }
		ISymbolOverviewSymbolDescriptionCardViewModel SymbolOverviewSymbolDescriptionCardViewModel { get; }
		ISymbolOverviewAutochartistsCardViewModel SymbolOverviewAutochartistsCardViewModel { get; }
		ISymbolOverviewDetailsCardViewModel SymbolOverviewDetailsCardViewModel { get; }
		ISymbolOverviewTradeStatisticsCardViewModel SymbolOverviewTradeStatisticsCardViewModel { get; }
		ISymbolOverviewMarketHoursCardViewModel SymbolOverviewMarketHoursCardViewModel { get; }
		ISymbolOverviewLeverageCardViewModel SymbolOverviewLeverageCardViewModel { get; }
		ISymbolOverviewPluginsCardViewModel SymbolOverviewPluginsCardViewModel { get; }
	}
}
