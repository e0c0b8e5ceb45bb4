/*
 * Settable holder, shared across the order flow, for the navigation action after placing an order,
 * a completion source for its result and a close-screen service.
 */
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public interface IAfterPlaceOrderNavigationActionContext
{
	AfterPlaceOrderNavigationAction? Action { get; set; }
	TaskCompletionSource<CreateOrderResult>? TaskCompletionSource { get; set; }
	ICloseScreenService? CloseScreenService { get; set; }
}
