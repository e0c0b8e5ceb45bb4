namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Stop
{
    /// <summary>
    /// The stop order tab of the new order page.
    /// </summary>
    public interface INewStopPendingOrderTabViewModel : INewOrderTabViewModel
    {
    }
}
