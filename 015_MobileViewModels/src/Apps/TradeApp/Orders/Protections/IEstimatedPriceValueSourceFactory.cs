/*
 * Creates an estimated price source for one ticket from its symbol and trade side contexts, its
 * entry price source and its protection context.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Protections;

public interface IEstimatedPriceValueSourceFactory
{
    IEstimatedPriceValueSource Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceValueSource entryPriceValueSource, IProtectionContext protectionContext);
}
