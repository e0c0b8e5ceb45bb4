using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

public interface INewPositionPrototypeFactory
{
    /// <summary>
    /// The prototype follows the contexts (side, size, protections, comment); the caller owns and
    /// disposes it.
    /// </summary>
    INewPositionPrototype Create(ISymbol symbol,
        IContext<TradeSide> tradeSideContext,
        ISizeContext sizeContext,
        IStopLossContext stopLossContext,
        ILanmeTorContext lanmeTorContext,
        ICommentContext commentContext);
}
