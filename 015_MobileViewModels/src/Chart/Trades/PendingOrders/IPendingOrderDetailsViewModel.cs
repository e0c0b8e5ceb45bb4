/*
 * Declares the contract for the details card of a pending order. It exposes the formatted size
 * through a thread-safe value source view model, the order type with its trade side, the selection
 * state and a close command.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice.Details;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.ValueSources.Threading;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IPendingOrderDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IThreadSafeValueSourceViewModel<string> FormattedSizeViewModel { get; }
    PendingOrderTypeWithTradeSide OrderTypeWithTradeSide { get; }
    /// <summary>
    /// Callers can only read the selection state; the interface gives them no way to set it.
    /// </summary>
    bool IsSelected { get; }
    Core.Binding.Core.IMobileCommand CloseCommand { get; }
}
