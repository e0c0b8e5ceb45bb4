/*
 * Decides which pending orders the chart shows. It re-raises its own Changed event whenever the
 * chart-orders option or the selected scrollable item changes on the main thread, so consumers can
 * filter again. Dispose detaches both handlers.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Filter
{
    public class ChartPendingOrderFilter: IChartPendingOrderFilter
    {
        private readonly IChartContext _chartContext;

        public ChartPendingOrderFilter(IChartContext chartContext)
        {
            _chartContext = chartContext;
            // Both subscriptions hold this filter from the chart context until Dispose removes
            // them.
            _chartContext.ThreadSafeChartContext.ChartOrdersOptionContext.ChangedInMainThread += RaiseChanged;
            _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.ChangedInMainThread += RaiseChanged;
        }

        public bool MatchesTheFilter(IOrder order)
        {
            // An order passes only when pending orders are visible, either the orders option is on
            // or this exact order object is the selected item, and its symbol equals the chart's.
            if (_chartContext.PendingOrdersVisibility == PendingOrdersVisibilityMode.Visible)
                if ((_chartContext.ThreadSafeChartContext.ChartOrdersOptionContext.MainThreadValue || (object)order == (object)_chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue))
                    return order.SymbolName == _chartContext.SymbolName;
            return false;
        }
        #region IRepositoryItemsFilter implementation

        public event Action Changed;

        private void RaiseChanged()
        {
            Changed.Raise();
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            // Removes the same two handlers added in the constructor.
            _chartContext.ThreadSafeChartContext.ChartOrdersOptionContext.ChangedInMainThread -= RaiseChanged;
            _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.ChangedInMainThread -= RaiseChanged;
        }

        #endregion
    }
}
