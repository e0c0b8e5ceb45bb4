/*
 * Makes the floating create order action button through three overloads that all end in the Func
 * overload. The command built there calls the parameters delegate only when pressed. So the
 * fixed-parameters overload always pushes the same instance, while the factory overload builds
 * fresh parameters on every press. The caption is passed as a delegate that reads the localized
 * string each time it is asked for.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders;

/// <summary>
/// The floating "place order" button: pressing it pushes the new order page with the parameters of the moment.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICreateOrderActionButtonViewModelFactory))]
public sealed class CreateOrderActionButtonViewModelFactory : ICreateOrderActionButtonViewModelFactory
{
	private readonly INavigationService _navigationService;
	private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

	public CreateOrderActionButtonViewModelFactory(INavigationService navigationService, IMobileRelayCommandFactory mobileRelayCommandFactory)
	{
		_navigationService = navigationService;
		_mobileRelayCommandFactory = mobileRelayCommandFactory;
	}

	public IActionButtonViewModel Create(CreateOrderViewModelParameters parameters) => Create(() => parameters);

	/// <summary>
	/// The method group captures the factory object, so its Create runs on every press, not once
	/// here.
	/// </summary>
	public IActionButtonViewModel Create(ICreateOrderViewModelParametersFactory parametersFactory) => Create(parametersFactory.Create);

	public IActionButtonViewModel Create(Func<CreateOrderViewModelParameters> parametersFactory) =>
		new ActionButtonViewModel(
			_mobileRelayCommandFactory.Create(() => _navigationService.Push(typeof(CreateOrderViewModel), parametersFactory())),
			ActionButtonType.CreateOrder,
			() => MobileStrings.NewOrdersWindow_PlaceOrder);
}
