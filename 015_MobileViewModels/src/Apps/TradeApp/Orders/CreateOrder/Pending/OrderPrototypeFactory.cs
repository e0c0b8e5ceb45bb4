/*
 * Builds order prototypes for a ticket by passing through that ticket's own contexts and adding
 * the one pips calculation service the factory holds.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

/// <summary>
/// One instance serves every ticket, so it keeps no per-ticket state. Each Create returns a new
/// prototype subscribed to the given contexts, which the caller disposes.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IOrderPrototypeFactory))]
public sealed class OrderPrototypeFactory : IOrderPrototypeFactory
{
    private readonly IPipsCalculationService _pipsCalculationService;

    public OrderPrototypeFactory(IPipsCalculationService pipsCalculationService)
    {
        _pipsCalculationService = pipsCalculationService;
    }

    public IOrderPrototype Create(PendingOrderType pendingOrderType, ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext,
                                  ISizeContext sizeContext, IEntryPriceContext entryPriceContext, IStopLossContext stopLossContext,
                                  ILanmeTorContext lanmeTorContext) =>
        new OrderPrototype(pendingOrderType, symbolContext, tradeSideContext, sizeContext, entryPriceContext, stopLossContext,
                           lanmeTorContext, _pipsCalculationService);
}
