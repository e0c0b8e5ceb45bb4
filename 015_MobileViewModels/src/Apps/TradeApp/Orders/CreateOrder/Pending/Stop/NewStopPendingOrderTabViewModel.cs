/*
 * Fixes the shared pending tab base to the stop order type and gives it its tab kind,
 * broker-specific title and analytics screen id. All other behaviour comes from the base, which
 * also receives the stop-limit range context.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Stop;

/// <summary>
/// The stop order tab of the new order page.
/// </summary>
[Export(InstanceKind.Factory, typeof(INewStopPendingOrderTabViewModel))]
public sealed class NewStopPendingOrderTabViewModel(
    IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext, ISizeContext sizeContext, ICommentContext commentContext,
    IEntryPriceContext entryPriceContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext,
    IOrderExpiryContext orderExpiryContext, IStopLimitRangeContext stopLimitRangeContext, bool isSignalLink,
    IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext, NewPendingOrderTabServices services)
    : NewPendingOrderTabViewModelBase(PendingOrderType.Stop, tradeSideContext, symbolContext, sizeContext, commentContext,
        entryPriceContext, stopLossContext, lanmeTorContext, orderExpiryContext, stopLimitRangeContext, isSignalLink,
        afterPlaceOrderNavigationActionContext, services), INewStopPendingOrderTabViewModel
{
    /// <summary>
    /// Both this kind and the PendingOrderType passed to the base say stop. Changing only one gives
    /// a tab whose kind and placed order type differ.
    /// </summary>
    public override CreateOrderTabKind TabKind => CreateOrderTabKind.Stop;

    /// <summary>
    /// Read on every access, so the title follows the broker strings provider held by Services.
    /// </summary>
    public override string Title => Services.BrokerSpecificStringsProvider.StopOrderTabTitle;

    public override string AnalyticScreenId => AnalyticScreen.NewPendingStopOrder;
}
