using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory
{
	/// <summary>
	/// Parameters of a new market order page that names no symbol, so the page opens on whatever
	/// symbol it picks itself.
	/// </summary>
	public sealed class NotSpecifiedSymbolMarketOrderParametersFactory : ICreateMarketOrderViewModelParametersFactory
	{
		public CreateOrderViewModelParameters Create()
		{
			return new CreateOrderViewModelParameters
			{
				DesiredTabKind = CreateOrderTabKind.Market
			};
		}
	}
}
