/*
 * The view keeps an internal collection, seeded with the source's matching items, and routes reads
 * and every event subscription to it. Its listeners therefore hear only about changes to the
 * filtered set. As a listener on the source, it mirrors clears and removals, and mirrors additions
 * after filtering them. The filter's Changed triggers a full Refresh, and Refresh(T) re-checks a
 * single item. Dispose detaches both subscriptions, after which refreshes do nothing.
 */
using System.Collections;
using Mobile.Domain.Application.Events;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Repositories.Collections.Filtering;

/// <summary>
/// The items of a source that match a filter; items that start to match are appended. It follows the source's
/// events and the filter's Changed; Refresh re-applies the filter to every item.
/// </summary>
public class FilteredRepositoryItemsCollection<T> : MemoryTrackingObject, IFilteredRepositoryItemsCollection<T>, IRepositoryItemsEventsListener<T>
{
    private readonly IRepositoryItems<T> _sourceItems;
    private readonly IRepositoryItemsFilter<T> _filter;
    private readonly IRepositoryItemsCollection<T> _internalCollection;
    private bool _isDisposed;

    public FilteredRepositoryItemsCollection(IRepositoryItems<T> sourceItems, IRepositoryItemsFilter<T> filter,
        IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
    {
        _sourceItems = sourceItems;
        _filter = filter;
        // The internal collection is created before the subscriptions below, because their
        // handlers write into it.
        _internalCollection = repositoryItemsCollectionFactory.Create(sourceItems.Where(filter.MatchesTheFilter));
        _sourceItems.ItemsEvents.AddListener(this);
        _filter.Changed += Refresh;
    }

    public int Count => _internalCollection.Count;

    /// <summary>
    /// Listeners register on the internal collection, so they only see items that passed the
    /// filter.
    /// </summary>
    public IEvent<IRepositoryItemsEventsListener<T>> ItemsEvents => _internalCollection.ItemsEvents;

    public IEvent<IRepositoryItemsChangedEventListener> ChangedEvent => _internalCollection.ChangedEvent;

    public event Action Cleared
    {
        add => _internalCollection.Cleared += value;
        remove => _internalCollection.Cleared -= value;
    }

    public event RepositoryItemsAddedEventHandler<T> ItemsAdded
    {
        add => _internalCollection.ItemsAdded += value;
        remove => _internalCollection.ItemsAdded -= value;
    }

    public event RepositoryItemsRemovedEventHandler<T> ItemsRemoved
    {
        add => _internalCollection.ItemsRemoved += value;
        remove => _internalCollection.ItemsRemoved -= value;
    }

    public event Action Changed
    {
        add => _internalCollection.Changed += value;
        remove => _internalCollection.Changed -= value;
    }

    public IEnumerator<T> GetEnumerator() => _internalCollection.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public bool Contains(T value) => _internalCollection.Contains(value);

    /// <summary>
    /// Removes the items that no longer match and adds, in the source's order, those that now do.
    /// </summary>
    public void Refresh()
    {
        if (_isDisposed)
        {
            return;
        }

        // Materialized once, so the filter runs once per source item.
        var matching = _sourceItems.Where(_filter.MatchesTheFilter).ToList();
        // Example: source [a,b,c], view [a,b]. If b now fails and c matches, toRemove is [b] and c
        // is appended, giving [a,c].
        var toRemove = _internalCollection.Where(item => !matching.Contains(item)).ToList();
        // Removals come first, so newly matching items are appended after the items that survive.
        _internalCollection.RemoveRange(toRemove);
        _internalCollection.AddRange(matching.Where(item => !_internalCollection.Contains(item)).ToList());
    }

    public void Refresh(T item)
    {
        if (_isDisposed)
        {
            return;
        }

        // An item that is no longer in the source counts as not matching, so it leaves the view
        // even if the filter would still accept it.
        var matches = _sourceItems.Contains(item) && _filter.MatchesTheFilter(item);
        var isIncluded = _internalCollection.Contains(item);
        // Only the two inconsistent cases change the view; an item already in the right state is
        // left alone.
        if (matches && !isIncluded)
        {
            _internalCollection.Add(item);
        }
        else if (!matches && isIncluded)
        {
            _internalCollection.Remove(item);
        }
    }

    public void OnCollectionCleared() => _internalCollection.Clear();

    /// <summary>
    /// New items are filtered before joining and are appended at the end, not at their position in
    /// the source.
    /// </summary>
    public void OnItemsAdded(IReadOnlyCollection<T> items) => _internalCollection.AddRange(items.Where(_filter.MatchesTheFilter).ToList());

    /// <summary>
    /// Removed source items are passed through unfiltered.
    /// </summary>
    public void OnItemsRemoved(IReadOnlyCollection<T> items) => _internalCollection.RemoveRange(items);

    /// <summary>
    /// Calling this again does nothing. The internal collection and its subscribers are left as
    /// they are.
    /// </summary>
    public virtual void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _sourceItems.ItemsEvents.RemoveListener(this);
        _filter.Changed -= Refresh;
    }
}
