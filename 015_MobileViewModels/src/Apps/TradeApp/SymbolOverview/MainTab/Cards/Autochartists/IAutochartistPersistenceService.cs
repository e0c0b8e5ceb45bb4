/*
 * Reads and writes a default time frame per symbol name; the read may return null.
 */
using Mobile.Domain.TrendBars;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists
{
	public interface IAutochartistPersistenceService
	{
		TimeFrame? GetDefaultTimeFrameFor(string symbolName);
		void SetDefaultTimeFrame(string symbolName, TimeFrame value);
	}
}
