/*
 * Creates the pending order button description source from the trade side, symbol and size
 * contexts and a fixed PendingOrderType, which is a plain value rather than a context, so a
 * different order type needs a new source.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;

public interface IPlaceOrderButtonDescriptionForPendingOrderValueSourceFactory
{
    IPlaceOrderButtonDescriptionForPendingOrderValueSource Create(PendingOrderType pendingOrderType, IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext, ISizeContext sizeContext);
}
