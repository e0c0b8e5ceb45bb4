/*
 * Declares the check that decides whether a pending order may be placed. The check is disposable,
 * and its order type is set after creation rather than passed to its factory.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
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
    public interface ICanExecutePendingOrderCalculator : IDisposable
    {
        /// <summary>
        /// The pending tab sets this once, right after creating the calculator and before the first
        /// CanPlaceOrder call.
        /// </summary>
        PendingOrderType PendingOrderType { get; set; }
        /// <summary>
        /// The pending tab asks this last in its own CanPlaceOrder, after the in-flight command,
        /// error and sell checks.
        /// </summary>
        bool CanPlaceOrder();
    }
}
