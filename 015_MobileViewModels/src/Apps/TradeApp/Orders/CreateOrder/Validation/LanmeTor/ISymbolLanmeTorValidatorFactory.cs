/*
 * Creates LanmeTor validators in two forms: for a market order from symbol and side, or for a
 * pending order with the entry price context added. Callers dispose what they get.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public interface ISymbolLanmeTorValidatorFactory
{
    ISymbolLanmeTorValidator CreateValidatorForMarketOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext);
    ISymbolLanmeTorValidator CreateValidatorForPendingOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext);
}
