/*
 * Adds no members. It only makes a distinct type of the toolbar provider contract.
 */
namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
	public interface ISymbolPriceAlertsTabViewModelToolbarItemsProvider : IPriceAlertsTabViewModelToolbarItemsProvider
	{
	}
}
