/*
 * Creates a card for one plugin and symbol, optionally marked for scrolling.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface IPluginCardViewModelFactory
{
	IPluginCardViewModel Create(IPluginInfo pluginInfo, ISymbolContext symbolContext, bool isScrollToCard);
}
