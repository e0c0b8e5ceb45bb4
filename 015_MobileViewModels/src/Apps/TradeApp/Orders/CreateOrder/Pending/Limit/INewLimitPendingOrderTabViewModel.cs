namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Limit
{
    /// <summary>
    /// The limit order tab of the new order page.
    /// </summary>
    public interface INewLimitPendingOrderTabViewModel : INewOrderTabViewModel
    {
    }
}
