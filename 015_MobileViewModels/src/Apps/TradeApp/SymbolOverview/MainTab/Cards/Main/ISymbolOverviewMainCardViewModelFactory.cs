/*
 * Creates the main overview card in one of two forms, quick trade or regular trade. Both take the
 * symbol context and the button statuses, and only the quick trade form also takes a method name.
 */
using Mobile.Domain.Context;
using Mobile.ViewModels.Symbols.Trade;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Main;

public interface ISymbolOverviewMainCardViewModelFactory
{
	ISymbolOverviewQuickTradeMainCardViewModel CreateForQuickTrade(ISymbolContext symbolContext, FavoriteButtonStatus favoriteButtonStatus, StatusButtonStatus statusButtonStatus, string methodName);

	ISymbolOverviewRegularTradeMainCardViewModel CreateForRegularTrade(ISymbolContext symbolContext, FavoriteButtonStatus favoriteButtonStatus, StatusButtonStatus statusButtonStatus);
}
