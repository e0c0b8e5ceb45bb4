using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// The new-order page: the market, limit, stop and stop-limit tabs that the page's tab collection
/// gives. All tab behaviour comes from the base class; this class only fixes the view model type.
/// </summary>
public class CreateOrderView : BaseFullScreenTabbedFragment<CreateOrderViewModel>
{
}
