/*
 * Gives the chart a live, filtered view of the repository's positions. The constructor builds it
 * from the factory, and Dispose releases it. Both must run on the main thread, which ThreadAssert
 * checks.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Chart.Trades.Positions;

[Export(InstanceKind.PerDependency, typeof(IChartPositionCollection))]
public class ChartPositionCollection : IChartPositionCollection
{
    private readonly IFilteredRepositoryItemsCollection<IPosition> _filteredItems;

    public ChartPositionCollection(
        IRepositoryItemsFilter<IPosition> filter,
        IPositionRepository positionRepository,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory)
    {
        ThreadAssert.IsMain();

        _filteredItems = filteredRepositoryItemsCollectionFactory.Create(
            positionRepository.Positions,
            filter);

        // Items is the same object as _filteredItems, so once Dispose runs, consumers holding
        // Items are left with a disposed collection.
        Items = _filteredItems;
    }

    public IRepositoryItems<IPosition> Items { get; }

    public void Dispose()
    {
        ThreadAssert.IsMain();

        _filteredItems.Dispose();
    }
}
