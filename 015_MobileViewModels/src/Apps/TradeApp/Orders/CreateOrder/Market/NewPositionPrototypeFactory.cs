/*
 * Creates the market ticket's position prototype. Each prototype gets the caller's symbol and
 * contexts plus the one exchanger wrapper factory this singleton holds.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

/// <summary>
/// A singleton is enough because the factory keeps no per-prototype state.
/// </summary>
[Export(InstanceKind.Singleton, typeof(INewPositionPrototypeFactory))]
public sealed class NewPositionPrototypeFactory(IDepositDeferExchangerWrapperFactory exchangerFactory) : INewPositionPrototypeFactory
{
    /// <summary>
    /// Each call returns a new prototype that stays subscribed to these contexts and quotes until
    /// its Dispose runs.
    /// </summary>
    public INewPositionPrototype Create(ISymbol symbol, IContext<TradeSide> tradeSideContext, ISizeContext sizeContext,
        IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext, ICommentContext commentContext) =>
        new NewPositionPrototype(symbol, tradeSideContext, sizeContext, stopLossContext, lanmeTorContext, commentContext, exchangerFactory);
}
