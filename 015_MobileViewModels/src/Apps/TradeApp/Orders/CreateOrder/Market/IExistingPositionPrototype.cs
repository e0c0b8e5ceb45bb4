namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

/// <summary>
/// A copy of an open position whose protections are being edited before they are sent.
/// </summary>
public interface IExistingPositionPrototype : IPositionPrototype
{
}
