namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market.Elronex;

/// <summary>
/// The deal ticket that replaces the market tab for Elronex brokers.
/// </summary>
public interface IElronexNewDealTicketTabViewModel : INewOrderTabViewModel
{
}
