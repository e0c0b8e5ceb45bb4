/*
 * Main tab variant for quick trading: the shared main tab contract plus a quick trade main card,
 * the type that CreateForQuickTrade builds.
 */
using Mobile.Domain.Async;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Main;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab
{
	public interface ISymbolOverviewQuickTradeMainTabViewModel :
		ISymbolOverviewMainTabViewModelBase
	{
		ISymbolOverviewQuickTradeMainCardViewModel SymbolOverviewMainCardViewModel { get; }
	}
}
