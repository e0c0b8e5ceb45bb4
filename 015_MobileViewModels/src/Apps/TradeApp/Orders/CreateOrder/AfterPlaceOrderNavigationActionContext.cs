/*
 * Holds what follows placing an order: a navigation action, a completion source for the order
 * result, and a screen-closing service.
 */
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public record AfterPlaceOrderNavigationActionContext : IAfterPlaceOrderNavigationActionContext
{
	/// <summary>
	/// Every property is nullable and settable, so readers must check for null.
	/// </summary>
	public AfterPlaceOrderNavigationAction? Action { get; set; }
	public TaskCompletionSource<CreateOrderResult>? TaskCompletionSource { get; set; }
	public ICloseScreenService? CloseScreenService { get; set; }
}
