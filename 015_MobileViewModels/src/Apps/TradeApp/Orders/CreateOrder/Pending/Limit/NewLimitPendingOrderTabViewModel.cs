/*
 * Makes the limit order tab. All of its behaviour comes from NewPendingOrderTabViewModelBase with
 * PendingOrderType.Limit, which makes the place command build a limit order without trigger method
 * or stop-limit range. This class adds only its tab kind, title and analytics id.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Limit;

/// <summary>
/// The limit order tab of the new order page.
/// </summary>
[Export(InstanceKind.Factory, typeof(INewLimitPendingOrderTabViewModel))]
public sealed class NewLimitPendingOrderTabViewModel(
    IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext, ISizeContext sizeContext, ICommentContext commentContext,
    IEntryPriceContext entryPriceContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext,
    IOrderExpiryContext orderExpiryContext, IStopLimitRangeContext stopLimitRangeContext, bool isSignalLink,
    IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext, NewPendingOrderTabServices services)
    : NewPendingOrderTabViewModelBase(PendingOrderType.Limit, tradeSideContext, symbolContext, sizeContext, commentContext,
        entryPriceContext, stopLossContext, lanmeTorContext, orderExpiryContext, stopLimitRangeContext, isSignalLink,
        afterPlaceOrderNavigationActionContext, services), INewLimitPendingOrderTabViewModel
{
    /// <summary>
    /// Written into the page's CreateOrderResult when this tab's order is accepted.
    /// </summary>
    public override CreateOrderTabKind TabKind => CreateOrderTabKind.Limit;

    /// <summary>
    /// Read from the broker-specific strings in the shared services.
    /// </summary>
    public override string Title => Services.BrokerSpecificStringsProvider.LimitOrderTabTitle;

    /// <summary>
    /// The analytics screen id reported for this tab.
    /// </summary>
    public override string AnalyticScreenId => AnalyticScreen.NewPendingLimitOrder;
}
