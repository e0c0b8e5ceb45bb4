/*
 * Builds the plugins card for a symbol; pluginId is nullable.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewPluginsCardViewModelFactory
{
	ISymbolOverviewPluginsCardViewModel Create(ISymbolContext symbolContext, long? pluginId);
}
