namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

/// <summary>
/// The position a new market order would open, built from the ticket's contexts.
/// </summary>
public interface INewPositionPrototype : IPositionPrototype
{
}
