using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Controls.Base.LanmeTor;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;

/// <summary>
/// Creates the take-profit editor of a new market order.
/// </summary>
public interface IMarketOrderLanmeTorViewModelFactory
{
	ISymbolLanmeTorViewModel Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, ILanmeTorContext lanmeTorContext, ISizeContext sizeContext);
}
