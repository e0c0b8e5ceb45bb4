/*
 * Declares the contract for a stop-loss protection on a pending order prototype. It exposes a
 * title, a type, an optional price and whether the stop loss is guaranteed. It supports removal, a
 * promised change to a new price, and scrolling to a price.
 */
using Core.Container;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.LocalizedStrings;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IOrderPrototypeStopLossProtection : IPendingOrderProtection, IDisposable
{
    string Title { get; }
    ProtectionType ProtectionType { get; }
    decimal? ProtectionPrice { get; }
    void RemoveProtection();
    IPromise<PromiseResult> ModifyProtection(double? newProtectionPrice);
    void Scroll(double? price);
    bool IsGuaranteed { get; }
}
