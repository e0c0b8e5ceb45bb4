/*
 * An integer position count fed by collection notifications: a clear, and batches of added or
 * removed positions.
 */
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Positions;

public interface IPositionsCountValueSource : IValueSourcePerDependency<int>
{
    void OnCollectionCleared();
    void OnItemsAdded(IReadOnlyCollection<IPosition> items);
    void OnItemsRemoved(IReadOnlyCollection<IPosition> items);
}
