/*
 * Builds a price alert list view model for one named symbol.
 */
namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
	public interface IChartPriceAlertListViewModelFactory
	{
		IPriceAlertsListViewModel Create(string symbolName);
	}
}
