using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Controls.Base.StopLoss;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;

/// <summary>
/// Creates the stop-loss editor of a new market order.
/// </summary>
public interface IMarketOrderStopLossViewModelFactory
{
	ISymbolStopLossViewModel Create(ISymbolContext symbolContext, ISizeContext sizeContext, IContext<TradeSide> tradeSideContext, IStopLossContext stopLossContext);
}
