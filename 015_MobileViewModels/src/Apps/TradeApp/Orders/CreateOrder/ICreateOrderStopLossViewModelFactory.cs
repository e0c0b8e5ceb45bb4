/*
 * Creates the stop loss section of an order screen from the screen's existing contexts, a stop
 * loss validator and the entry price as a value source. All six arguments are marked NotNull.
 * Their order differs from the LanmeTor factory's, so positional calls must follow this signature.
 */
using System;
using JetBrains.Annotations;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public interface ICreateOrderStopLossViewModelFactory
{
    ICreateOrderStopLossViewModel Create( [NotNull] IContext<TradeSide> tradeSideContext, [NotNull] ISymbolStopLossViewModelValidator validator, [NotNull] IEntryPriceValueSource entryPriceValueSource, [NotNull] ISymbolContext symbolContext, [NotNull] ISizeContext sizeContext, [NotNull] IStopLossContext stopLossContext);
}
