/*
 * Produces parameters for the create-order view model and takes no input.
 */
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory
{
	public interface ICreateOrderViewModelParametersFactory
	{
		CreateOrderViewModelParameters Create();
	}
}
