/*
 * Contract for a navigable screen, opened with ChartPriceAlertsViewModelParameters, that owns an
 * action button and hosts a price alert list.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

public interface IChartPriceAlertsViewModel : INavigatableViewModelWithParameter<ChartPriceAlertsViewModelParameters>, IActionButtonOwner
{
	IPriceAlertsListViewModel ListViewModel { get; }
}
