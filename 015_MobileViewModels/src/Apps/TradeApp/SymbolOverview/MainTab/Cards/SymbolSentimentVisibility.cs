/*
 * Where the sentiment card appears: gone, under quick trade, or under the chart.
 */
namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public enum SymbolSentimentVisibility
{
	Gone,
	VisibleUnderQuickTrade,
	VisibleUnderChart
}
