/*
 * A tab that owns an action button, supplies a title and badge, and hosts the price alert list.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ActionButton;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
	public interface IPriceAlertsTabViewModel :
		ITabViewModel,
		IActionButtonOwner,
		ITitleAndBadgeProvider
	{
		IPriceAlertsListViewModel ListViewModel { get; }
	}
}
