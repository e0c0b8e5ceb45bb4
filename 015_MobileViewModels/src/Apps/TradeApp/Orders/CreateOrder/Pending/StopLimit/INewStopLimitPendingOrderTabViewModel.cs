namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.StopLimit
{
    /// <summary>
    /// The stop-limit order tab of the new order page.
    /// </summary>
    public interface INewStopLimitPendingOrderTabViewModel : INewOrderTabViewModel
    {
    }
}
