/*
 * Backs the details panel for a pending order on the chart. It shows the formatted size and the
 * order's type and side, reports whether the order is the selected price item, and offers a close
 * command. Two calculated fields are refreshed by events: selection changes refresh IsSelected,
 * and order updates refresh the type and side. Dispose unhooks both events and disposes the size
 * view model and the command.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice.Details;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

[Export(InstanceKind.InstancePerDependency, typeof(IPendingOrderDetailsViewModel))]
public class PendingOrderDetailsViewModel : ViewModel, IPendingOrderDetailsViewModel
{
  private readonly ICalculatedField<bool> _isSelectedField;
  private readonly ICalculatedField<PendingOrderTypeWithTradeSide> _orderTypeWithTradeSide;
  private readonly IChartContext _chartContext;

  private readonly IOrder _order;

  public PendingOrderDetailsViewModel(IOrder order, IPanelContext panelContext,
                                      IFormattedOrderSizeValueSourceFactory formattedOrderSizeValueSourceFactory,
                                      IMobileRelayCommandFactory mobileRelayCommandFactory)
  {
    _order = order;
    _chartContext = panelContext.ChartContext;
    // Reads the selection's main-thread value, so it should be refreshed from the
    // ChangedInMainThread handler.
    _isSelectedField = this.CreateCalculatedField(nameof(IsSelected), () =>
      {
        var selectedId = _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue?.Id;

#pragma warning disable S6711
        // With nothing selected the id is null and the result is false. Otherwise the order is
        // selected only when the ids match.
        return selectedId == null ? false : selectedId == _order.Id;
#pragma warning restore S6711
      });

    // Recomputed only when the order raises Updated, not on every read.
    _orderTypeWithTradeSide =
      this.CreateCalculatedField(nameof(OrderTypeWithTradeSide), () =>
                                 { return _order.ExtractPendingOrderTypeWithTradeSide(); });


    FormattedSizeViewModel = formattedOrderSizeValueSourceFactory.Create(order).ToThreadSafeViewModel();
    // Also passes the current result of CanClose, which depends on the order's type and
    // ShowCloseButton.
    CloseCommand = mobileRelayCommandFactory.Create(Close, CanClose, CanClose());

    // These subscriptions are what keep the two calculated fields current, and Dispose removes
    // both.
    _order.Updated += OnOrderUpdated;
    _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.ChangedInMainThread +=
      OnSelectedPriceScrollableItemChanged;
  }

  public IThreadSafeValueSourceViewModel<string> FormattedSizeViewModel { get; }

  public PendingOrderTypeWithTradeSide OrderTypeWithTradeSide => _orderTypeWithTradeSide.Value;

  public bool IsSelected => _isSelectedField.Value;

  public Core.Binding.Core.IMobileCommand CloseCommand { get; }

  private void OnSelectedPriceScrollableItemChanged()
  {
    _isSelectedField.Refresh();
  }

  private void OnOrderUpdated()
  {
    _orderTypeWithTradeSide.Refresh();
  }

  private void Close()
  {
    // Closing clears the chart's selected sheet instead of changing the order.
    _chartContext.ThreadSafeChartContext.SelectedSheetContext.SetValue(null);
  }

  private bool CanClose()
  {
    var orderWithClosableDetails = _order as IOrderPrototype;
    // Only a prototype with ShowCloseButton set can be closed; any other order never can.
    return orderWithClosableDetails != null && orderWithClosableDetails.ShowCloseButton;
  }

  public override void Dispose()
  {
    // Both handlers are removed before the child objects are disposed, so no refresh reaches a
    // disposed field.
    _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.ChangedInMainThread -=
      OnSelectedPriceScrollableItemChanged;
    _order.Updated -= OnOrderUpdated;

    FormattedSizeViewModel.Dispose();
    CloseCommand.Dispose();

    base.Dispose();
  }
}
