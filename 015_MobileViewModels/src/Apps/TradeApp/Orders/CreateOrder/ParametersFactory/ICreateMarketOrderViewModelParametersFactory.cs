using Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;

/// <summary>
/// Gives the parameters of a new market order page.
/// </summary>
public interface ICreateMarketOrderViewModelParametersFactory : ICreateOrderViewModelParametersFactory
{
}
