/*
 * Extends the filtered view so it refreshes whenever any source item raises Updated. It subscribes
 * to the items already in the source, then follows source additions and removals to keep one
 * subscription per item. Dispose undoes all of this before calling the base dispose.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Equality;

namespace Mobile.Domain.Repositories.Collections.Filtering;

public class UpdatableFilteredRepositoryItemsCollection<T> : FilteredRepositoryItemsCollection<T> where T : INotifyUpdated
{
    private readonly IRepositoryItems<T> _sourceItems;

    public UpdatableFilteredRepositoryItemsCollection(IRepositoryItems<T> sourceItems, IRepositoryItemsFilter<T> filter, IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory) : base(sourceItems, filter, repositoryItemsCollectionFactory)
    {
        _sourceItems = sourceItems;

        // Existing items are subscribed before the add and remove handlers are attached, so items
        // added later are handled by OnItemsAdded alone.
        sourceItems.ForEach(SubscribeToItem);
        sourceItems.ItemsAdded += OnItemsAdded;
        sourceItems.ItemsRemoved += OnItemsRemoved;
    }

    private void OnItemsAdded(IEnumerable<T> newItems)
    {
        newItems.ForEach(SubscribeToItem);
    }

    private void OnItemsRemoved(IEnumerable<T> removedItems)
    {
        removedItems.ForEach(UnsubscribeFromItem);
    }

    private void SubscribeToItem(T item)
    {
        item.Updated += OnItemUpdated;
    }

    private void UnsubscribeFromItem(T item)
    {
        item.Updated -= OnItemUpdated;
    }

    /// <summary>
    /// An update to any one item re-runs the filter through the base Refresh, not just for that
    /// item.
    /// </summary>
    private void OnItemUpdated()
    {
        Refresh();
    }

    public override void Dispose()
    {
        // Only items still in the source are unsubscribed here. Items removed earlier were already
        // unsubscribed by OnItemsRemoved.
        _sourceItems.ForEach(UnsubscribeFromItem);
        _sourceItems.ItemsAdded -= OnItemsAdded;
        _sourceItems.ItemsRemoved -= OnItemsRemoved;

        base.Dispose();
    }
}
