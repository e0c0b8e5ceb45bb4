using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.TradeApp.Orders;

/// <summary>
/// The trade app tab listing the pending orders.
/// </summary>
public interface IOrdersTabViewModel : ITabViewModel
{
}
