using System.Globalization;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Modify;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders;

/// <summary>
/// One row of the orders tab: the pending order's symbol, side, type, size and entry price, which
/// follow the order's updates; a tap opens the order's modify screen.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(PendingOrderViewModel))]
public sealed class PendingOrderViewModel : ViewModel
{
    public PendingOrderViewModel(IOrder order, INavigationService navigationService, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        Order = order;
        ModifyCommand = mobileRelayCommandFactory.Create(() =>
            navigationService.Push(typeof(ModifyPendingOrderViewModel), new ModifyPendingOrderViewModelParameters { OrderId = order.Id }));
        Order.Updated += RaiseAllPropertiesChanged;
    }

    public IOrder Order { get; }

    public string SymbolName => Order.SymbolName;

    public TradeSide Side => Order.TradeSide;

    public string TypeText => Order.TypeString;

    public string SizeText => Order.CurrentSize.Volume.ToString("#,0.##", CultureInfo.CurrentCulture);

    public string EntryPriceText => Order.EntryPrice.ToString(CultureInfo.CurrentCulture);

    /// <summary>
    /// When a good-till-date order expires; empty for one that stays until cancelled.
    /// </summary>
    public string ExpiryText => Order.ExpireDate?.ToString("g", CultureInfo.CurrentCulture) ?? string.Empty;

    public IMobileCommand ModifyCommand { get; }

    public override void Dispose()
    {
        Order.Updated -= RaiseAllPropertiesChanged;
        ModifyCommand.Dispose();
        base.Dispose();
    }
}
