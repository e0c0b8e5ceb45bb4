/*
 * Produces parameters for the new price alert screen and takes no input.
 */
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.ParametersFactory
{
	public interface ICreateNewAlertViewModelParametersFactory
	{
		CreateNewAlertViewModelParameters Create();
	}
}
