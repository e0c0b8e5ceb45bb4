/*
 * Creates the market order button description source for one ticket from its symbol, size and
 * trade side contexts; unlike the pending variant it takes no pending order type.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;

public interface IPlaceOrderButtonDescriptionForMarketOrderValueSourceFactory
{
    IPlaceOrderButtonDescriptionForMarketOrderValueSource Create(ISymbolContext symbolContext, ISizeContext sizeContext, IContext<TradeSide> tradeSideContext);
}
