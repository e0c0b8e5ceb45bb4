/*
 * Fixes the shared pending tab base to the stop-limit order type and supplies the tab kind,
 * broker-specific title and analytics screen id. Placing, validation and navigation come from the
 * base.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.StopLimit;

/// <summary>
/// The stop-limit order tab of the new order page.
/// </summary>
[Export(InstanceKind.Factory, typeof(INewStopLimitPendingOrderTabViewModel))]
public sealed class NewStopLimitPendingOrderTabViewModel(
    IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext, ISizeContext sizeContext, ICommentContext commentContext,
    IEntryPriceContext entryPriceContext, IStopLimitRangeContext stopLimitRangeContext, IStopLossContext stopLossContext,
    ILanmeTorContext lanmeTorContext, IOrderExpiryContext orderExpiryContext, bool isSignalLink,
    IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext, NewPendingOrderTabServices services)
    : NewPendingOrderTabViewModelBase(PendingOrderType.StopLimit, tradeSideContext, symbolContext, sizeContext, commentContext,
        entryPriceContext, stopLossContext, lanmeTorContext, orderExpiryContext, stopLimitRangeContext, isSignalLink,
        afterPlaceOrderNavigationActionContext, services), INewStopLimitPendingOrderTabViewModel
{
    /// <summary>
    /// This kind and the PendingOrderType.StopLimit given to the base have to describe the same
    /// tab.
    /// </summary>
    public override CreateOrderTabKind TabKind => CreateOrderTabKind.StopLimit;

    /// <summary>
    /// Read on every access from the broker strings provider held by Services.
    /// </summary>
    public override string Title => Services.BrokerSpecificStringsProvider.StopLimitOrderTabTitle;

    /// <summary>
    /// A literal string rather than a value taken from AnalyticScreen, so renaming that constant
    /// does not change this id.
    /// </summary>
    public override string AnalyticScreenId => "NewPendingStopLimitOrder";
}
