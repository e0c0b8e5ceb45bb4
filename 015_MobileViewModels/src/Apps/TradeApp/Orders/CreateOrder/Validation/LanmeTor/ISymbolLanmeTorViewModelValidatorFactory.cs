/*
 * Creates LanmeTor view model validators in the same two forms as the plain validator factory:
 * market from symbol and side, pending with the entry price context added.
 */
using Core.Container;
using Mobile.ViewModels.Controls.Base;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.Domain.Traders;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public interface ISymbolLanmeTorViewModelValidatorFactory
{
    ISymbolLanmeTorViewModelValidator CreateValidatorForMarketOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext);
    ISymbolLanmeTorViewModelValidator CreateValidatorForPendingOrder(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext);
}
