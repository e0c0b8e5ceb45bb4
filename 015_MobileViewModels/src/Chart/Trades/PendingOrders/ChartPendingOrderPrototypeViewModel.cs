/*
 * View model for an order prototype shown on the chart while a pending order is being built. It
 * passes the prototype to the shared chart trade base, together with stop loss and LanmeTor
 * protections built from that same prototype. It ignores long taps and always reports itself as
 * selected.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice;
using Mobile.ViewModels.Chart.Trades.PendingOrders.Protection;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

[Export(InstanceKind.Context, typeof(IChartPendingOrderPrototypeViewModel))]
public class ChartPendingOrderPrototypeViewModel :
    ChartTradeViewModelBase<IPendingOrderEntryPriceViewModel, IOrder, IPendingOrderProtection>,
    IChartPendingOrderPrototypeViewModel
{
    /// <summary>
    /// Both protection factories run here, before the base constructor, so each protection wraps
    /// this exact prototype.
    /// </summary>
    public ChartPendingOrderPrototypeViewModel(
        INavigationService navigationService,
        IOrderPrototype orderPrototype,
        IPanelContext panelContext,
        IOrderPrototypeEntryPriceViewModelFactory entryPriceLineViewModelFactory,
        Func<IOrderPrototype, IOrderPrototypeStopLossProtection> orderPrototypeStopLossFactory,
        Func<IOrderPrototype, IOrderPrototypeLanmeTorProtection> orderPrototypeLanmeTorFactory,
        IChartPendingOrderProtectionViewModelFactory chartPendingOrderProtectionViewModelFactory,
        Func<IOrder, IOrderEntryPriceValidatableValueSource> orderEntryPriceValueSourceFactory
    )
        : base(
            navigationService,
            orderPrototype,
            panelContext,
            entryPriceLineViewModelFactory,
            orderPrototypeStopLossFactory(orderPrototype),
            orderPrototypeLanmeTorFactory(orderPrototype),
            chartPendingOrderProtectionViewModelFactory,
            orderEntryPriceValueSourceFactory
        )
    {
    }

    public override void HandleLongTap()
    {
        // NOP
    }

    /// <summary>
    /// Returning a constant true keeps the prototype selected, whatever the base would otherwise
    /// compute.
    /// </summary>
    protected override bool CalculateIsSelected() => true;
}
