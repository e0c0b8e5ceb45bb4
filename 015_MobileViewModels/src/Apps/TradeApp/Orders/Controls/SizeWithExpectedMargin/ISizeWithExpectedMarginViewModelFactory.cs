/*
 * Creates a size editor with expected margin for one order, from its symbol, size, trade side and
 * stop loss contexts.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;

public interface ISizeWithExpectedMarginViewModelFactory
{
    ISizeWithExpectedMarginViewModel Create(ISymbolContext symbolContext, ISizeContext sizeContext, IContext<TradeSide> tradeSideContext, IStopLossContext stopLossContext);
}
