/*
 * Creates stop loss validators for a new market order from symbol and side, or for a new pending
 * order that also reads the entry price context.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

public interface ISymbolStopLossValidatorFactory
{
    ISymbolStopLossValidator CreateNewMarketOrderValidator(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext);

    ISymbolStopLossValidator CreateNewPendingOrderValidator(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext);
}
