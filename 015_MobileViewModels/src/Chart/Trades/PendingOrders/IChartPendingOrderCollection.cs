/*
 * Disposable wrapper that exposes the pending orders as repository items; the collection view
 * model rebuilds its list when these items change.
 */
using Core.Container;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trading.Orders;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IChartPendingOrderCollection : IDisposable
{
    IRepositoryItems<IOrder> Items { get; }
}
