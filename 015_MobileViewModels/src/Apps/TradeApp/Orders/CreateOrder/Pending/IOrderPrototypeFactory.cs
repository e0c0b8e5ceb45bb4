using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

/// <summary>
/// Builds the order being prepared on a ticket, as the chart draws it: it follows the ticket's
/// contexts.
/// </summary>
public interface IOrderPrototypeFactory
{
    IOrderPrototype Create(PendingOrderType pendingOrderType,
                           ISymbolContext symbolContext,
                           IContext<TradeSide> tradeSideContext,
                           ISizeContext sizeContext,
                           IEntryPriceContext entryPriceContext,
                           IStopLossContext stopLossContext,
                           ILanmeTorContext lanmeTorContext);
}
