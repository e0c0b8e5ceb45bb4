/*
 * Builds a price alert list view model without symbol input.
 */
namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

public interface IPriceAlertListViewModelFactory
{
	IPriceAlertsListViewModel Create();
}
