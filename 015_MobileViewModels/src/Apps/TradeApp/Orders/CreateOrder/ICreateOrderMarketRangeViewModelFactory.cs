using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Controls.Base.MarketRange;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public interface ICreateOrderMarketRangeViewModelFactory
{
    /// <summary>
    /// The market range (maximum slippage) editor of a market order ticket, for the ticket's
    /// symbol, side and size. The caller owns and disposes it.
    /// </summary>
    IMarketRangeViewModel Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, ISizeContext sizeContext);
}
