using System;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory;
using Mobile.ViewModels.Controls.ActionButton;

namespace Mobile.ViewModels.Apps.TradeApp.Orders;

/// <summary>
/// Creates the floating button that opens the new order page.
/// </summary>
public interface ICreateOrderActionButtonViewModelFactory
{
	/// <summary>
	/// A button that opens the new order page with these fixed parameters.
	/// </summary>
	IActionButtonViewModel Create(CreateOrderViewModelParameters parameters);
	/// <summary>
	/// The parameters are taken from the delegate when the button is pressed.
	/// </summary>
	IActionButtonViewModel Create(Func<CreateOrderViewModelParameters> parametersFactory);
	IActionButtonViewModel Create(ICreateOrderViewModelParametersFactory parametersFactory);
}
