/*
 * Declares how pending order calculators are built from the ticket's contexts and a symbol status
 * source. The order type is not a parameter, so callers set PendingOrderType on the result.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Base.MarketRange;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Orders.Create.Pending.Strategies;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending
{
    public interface ICanExecutePendingOrderCalculatorFactory
    {
        /// <summary>
        /// The pending tab passes its own contexts and its base's SymbolStatusContextValueSource,
        /// and disposes the returned calculator in its Dispose.
        /// </summary>
        ICanExecutePendingOrderCalculator Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, ISizeContext sizeContext, IEntryPriceContext entryPriceContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext, IOrderExpiryContext orderExpiryContext, IStopLimitRangeContext stopLimitRangeContext, ISymbolStatusValueSource symbolStatusContextValueSource);
    }
}
