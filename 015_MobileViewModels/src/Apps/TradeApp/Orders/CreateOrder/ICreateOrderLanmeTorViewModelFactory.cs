/*
 * Creates the LanmeTor section for an order screen from contexts the screen already owns, plus a
 * validator. Every argument is marked NotNull, and the entry price comes in as a value source
 * rather than a fixed number.
 */
using System;
using JetBrains.Annotations;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public interface ICreateOrderLanmeTorViewModelFactory
{
    ICreateOrderLanmeTorViewModel Create( [NotNull] ISymbolContext symbolContext, [NotNull] ISizeContext sizeContext, [NotNull] IContext<TradeSide> tradeSideContext, [NotNull] ILanmeTorContext lanmeTorContext, [NotNull] ISymbolLanmeTorViewModelValidator validator, [NotNull] IEntryPriceValueSource entryPriceValueSource);
}
