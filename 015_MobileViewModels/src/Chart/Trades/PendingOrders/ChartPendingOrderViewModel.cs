/*
 * View model for a placed pending order drawn on the chart. The order, its entry price factory,
 * and stop loss and LanmeTor protections go to the shared chart trade base. A long tap opens the
 * modify screen.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Modify;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice;
using Mobile.ViewModels.Chart.Trades.PendingOrders.Protection;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

[Export(InstanceKind.Context, typeof(IChartPendingOrderViewModel))]
public class ChartPendingOrderViewModel : ChartTradeViewModelBase<IPendingOrderEntryPriceViewModel, IOrder, IPendingOrderProtection>, IChartPendingOrderViewModel
{
    public ChartPendingOrderViewModel(
        INavigationService navigationService,
        IOrder order,
        IPanelContext panelContext,
        IOrderEntryPriceViewModelFactory entryPriceLineViewModelFactory,
        IPendingOrderProtectionFactory pendingOrderProtectionFactory,
        IChartPendingOrderProtectionViewModelFactory chartPendingOrderProtectionViewModelFactory,
        Func<IOrder, IOrderEntryPriceValidatableValueSource> orderEntryPriceValueSourceFactory
    ) 
        : base(
            navigationService,
            order, 
            panelContext,
            entryPriceLineViewModelFactory, 
            pendingOrderProtectionFactory.CreateStopLossProtection(order),
            pendingOrderProtectionFactory.CreateLanmeTorProtection(order),
            chartPendingOrderProtectionViewModelFactory,
            orderEntryPriceValueSourceFactory
        )
    {
        
    }

    /// <summary>
    /// Pushes the modify pending order screen, which identifies the order by its trade id and is
    /// flagged as opened from the full screen chart.
    /// </summary>
    public override void HandleLongTap()
    {
        var parameters = new ModifyPendingOrderViewModelParameters
        {
            OrderId = Trade.Id,
            IsOpenedFromFullScreenChart = true
        };

        NavigationService.Push(typeof(ModifyPendingOrderViewModel), parameters);
    }
}
