/*
 * Pairs each source item with its selected value in a private list, and keeps the values in an
 * internal collection that subscribers read and listen to. The pair list maps a source item back
 * to the value it produced. Removals and Invalidate find the old value there instead of re-running
 * the selector, whose result may have changed. Source clears, additions and removals arrive
 * through the listener methods and are mirrored in both lists until Dispose.
 */
using System.Collections;
using Mobile.Domain.Application.Events;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Repositories.Collections;

/// <summary>
/// The selector's value for each item of a source, in the source's order at creation, kept in step
/// with the source's events. Invalidate re-reads the value of one item.
/// </summary>
public sealed class SelectedRepositoryItemsCollection<T, TSelected> : MemoryTrackingObject,
    ISelectedRepositoryItemsCollection<T, TSelected>, IRepositoryItemsEventsListener<T>
{
    private readonly IRepositoryItems<T> _sourceItems;
    private readonly Func<T, TSelected> _selector;
    /// <summary>
    /// The item-to-value record. Its order can differ from the internal collection's after
    /// Invalidate, which re-appends the new value.
    /// </summary>
    private readonly List<KeyValuePair<T, TSelected>> _selected = new();
    private readonly RepositoryItemsCollection<TSelected> _internalCollection;

    public SelectedRepositoryItemsCollection(IRepositoryItems<T> sourceItems, Func<T, TSelected> selector)
    {
        _sourceItems = sourceItems;
        _selector = selector;
        foreach (var item in sourceItems)
        {
            _selected.Add(new KeyValuePair<T, TSelected>(item, selector(item)));
        }

        // Built from the pairs, so the selector runs once per item. Listening starts only
        // afterwards.
        _internalCollection = new RepositoryItemsCollection<TSelected>(_selected.Select(pair => pair.Value), Core.Tools.Threading.ThreadKind.Nontrivial);
        _sourceItems.ItemsEvents.AddListener(this);
    }

    public int Count => _internalCollection.Count;

    public IEvent<IRepositoryItemsEventsListener<TSelected>> ItemsEvents => _internalCollection.ItemsEvents;

    public IEvent<IRepositoryItemsChangedEventListener> ChangedEvent => _internalCollection.ChangedEvent;

    public event Action Cleared
    {
        add => _internalCollection.Cleared += value;
        remove => _internalCollection.Cleared -= value;
    }

    public event RepositoryItemsAddedEventHandler<TSelected> ItemsAdded
    {
        add => _internalCollection.ItemsAdded += value;
        remove => _internalCollection.ItemsAdded -= value;
    }

    public event RepositoryItemsRemovedEventHandler<TSelected> ItemsRemoved
    {
        add => _internalCollection.ItemsRemoved += value;
        remove => _internalCollection.ItemsRemoved -= value;
    }

    public event Action Changed
    {
        add => _internalCollection.Changed += value;
        remove => _internalCollection.Changed -= value;
    }

    public IEnumerator<TSelected> GetEnumerator() => _internalCollection.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public void Invalidate(T item)
    {
        // Matches the first pair whose key equals the item; if the source holds duplicates, only
        // that pair is re-read.
        var index = _selected.FindIndex(pair => EqualityComparer<T>.Default.Equals(pair.Key, item));
        if (index < 0)
        {
            return;
        }

        var oldValue = _selected[index].Value;
        var newValue = _selector(item);
        // An unchanged value raises no events.
        if (EqualityComparer<TSelected>.Default.Equals(oldValue, newValue))
        {
            return;
        }

        // The pair keeps its position, but the new value is appended at the end of the internal
        // collection. Values [1,2,3] with the first item changing to 5 become [2,3,5].
        _selected[index] = new KeyValuePair<T, TSelected>(item, newValue);
        // Removal is by value and takes the first equal occurrence. Together with the add below,
        // this raises two separate change notifications.
        _internalCollection.Remove(oldValue);
        _internalCollection.Add(newValue);
    }

    public void OnCollectionCleared()
    {
        _selected.Clear();
        _internalCollection.Clear();
    }

    public void OnItemsAdded(IReadOnlyCollection<T> items)
    {
        // The selector runs once per new item, and the value is stored with its item.
        var added = items.Select(item => new KeyValuePair<T, TSelected>(item, _selector(item))).ToList();
        _selected.AddRange(added);
        _internalCollection.AddRange(added.Select(pair => pair.Value));
    }

    public void OnItemsRemoved(IReadOnlyCollection<T> items)
    {
        var removed = new List<TSelected>();
        foreach (var item in items)
        {
            // Each removed item takes out the first pair with an equal key; items never seen are
            // skipped.
            var index = _selected.FindIndex(pair => EqualityComparer<T>.Default.Equals(pair.Key, item));
            if (index >= 0)
            {
                removed.Add(_selected[index].Value);
                _selected.RemoveAt(index);
            }
        }

        // The whole batch is removed by value in one call.
        _internalCollection.RemoveRange(removed);
    }

    public void Dispose()
    {
        _sourceItems.ItemsEvents.RemoveListener(this);
    }
}
