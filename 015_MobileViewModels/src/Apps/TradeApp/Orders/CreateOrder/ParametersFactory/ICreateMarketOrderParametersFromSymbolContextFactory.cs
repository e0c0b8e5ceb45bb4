namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;

/// <summary>
/// Market order parameters for the symbol of a symbol context.
/// </summary>
public interface ICreateMarketOrderParametersFromSymbolContextFactory : ICreateMarketOrderViewModelParametersFactory
{
}
