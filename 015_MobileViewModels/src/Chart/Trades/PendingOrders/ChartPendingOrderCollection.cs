/*
 * Exposes the pending orders from the repository that pass the given filter as a live collection
 * for the chart. The factory builds this collection once, in the constructor, from the
 * repository's items and the filter.
 */
using Core.Container;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Orders;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

[Export(InstanceKind.Context, typeof(IChartPendingOrderCollection))]
public class ChartPendingOrderCollection : IChartPendingOrderCollection
{
    private readonly IFilteredRepositoryItemsCollection<IOrder> _filteredCollection;

    public ChartPendingOrderCollection(
        IRepositoryItemsFilter<IOrder> filter,
        IPendingOrderRepository pendingOrderRepository,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory
    )
    {
        _filteredCollection =
            filteredRepositoryItemsCollectionFactory.Create<IOrder>(pendingOrderRepository.Items, filter);
    }

    public IRepositoryItems<IOrder> Items => _filteredCollection;

    public void Dispose()
    {
        // The filtered collection is created and owned here, so it is released along with this
        // object.
        _filteredCollection.Dispose();
    }
}
