/*
 * Each change asserts the owning thread, updates the backing list, and then notifies in a fixed
 * order. The plain C# event fires first, then the IRepositoryItemsEventsListener objects, then
 * Changed and the ChangedEvent listeners. Subclasses can hook in by overriding the three protected
 * On methods. The flag on OnItemsRemoved lets a caller report a removal without the trailing
 * Changed.
 */
using System.Collections;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Events;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Repositories.Collections;

/// <summary>
/// An ordered list of items that raises events on each change: Cleared, ItemsAdded, ItemsRemoved
/// (each followed by Changed), and the same through ItemsEvents and ChangedEvent. Every access
/// asserts the thread given at construction. Adding or removing nothing raises nothing.
/// </summary>
public class RepositoryItemsCollection<T> : MemoryTrackingObject, IRepositoryItemsCollection<T>
{
    private readonly List<T> _items;
    private readonly Event<IRepositoryItemsEventsListener<T>> _itemsEvents;
    private readonly Event<IRepositoryItemsChangedEventListener> _changedEvent;

    /// <summary>
    /// Visible to subclasses; every public member asserts it before touching the list.
    /// </summary>
    protected readonly ThreadKind ThreadKind;

    /// <summary>
    /// The constructors that take no thread kind bind the collection to the main thread.
    /// </summary>
    public RepositoryItemsCollection() : this(Enumerable.Empty<T>(), ThreadKind.Main)
    {
    }

    public RepositoryItemsCollection(ThreadKind threadKind) : this(Enumerable.Empty<T>(), threadKind)
    {
    }

    public RepositoryItemsCollection(IEnumerable<T> items) : this(items, ThreadKind.Main)
    {
    }

    public RepositoryItemsCollection(IEnumerable<T> items, ThreadKind threadKind)
    {
        ThreadKind = threadKind;
        // A null source gives an empty list. Otherwise the items are copied, so later changes to
        // the source sequence do not reach this collection.
        _items = items == null ? new List<T>() : new List<T>(items);
        _itemsEvents = new Event<IRepositoryItemsEventsListener<T>>(EventThreadKind(threadKind));
        _changedEvent = new Event<IRepositoryItemsChangedEventListener>(EventThreadKind(threadKind));
    }

    public event Action Cleared;
    public event RepositoryItemsAddedEventHandler<T> ItemsAdded;
    public event RepositoryItemsRemovedEventHandler<T> ItemsRemoved;
    public event Action Changed;

    public IEvent<IRepositoryItemsEventsListener<T>> ItemsEvents => _itemsEvents;

    public IEvent<IRepositoryItemsChangedEventListener> ChangedEvent => _changedEvent;

    public int Count
    {
        get
        {
            ThreadAssert.AlwaysThreadIs(ThreadKind);
            return _items.Count;
        }
    }

    public IEnumerator<T> GetEnumerator()
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        // A snapshot, so handlers may change the collection while it is enumerated.
        return _items.ToList().GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Routed through AddRange, so a single add raises the same events with a one-item collection.
    /// </summary>
    public void Add(T item) => AddRange(new[] { item });

    public void AddRange(IEnumerable<T> items)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        // Materialized once, so a lazy sequence is evaluated a single time and handlers receive
        // exactly what was appended.
        var newItems = items.ToList();
        if (newItems.Count == 0)
        {
            return;
        }

        // Items are appended at the end, and duplicates are allowed.
        _items.AddRange(newItems);
        OnItemsAdded(newItems);
    }

    public void Remove(T item) => RemoveRange(new[] { item });

    public void RemoveRange(IEnumerable<T> items)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        var removed = new List<T>();
        // Copied first, so passing this collection, or a sequence over it, does not break
        // enumeration while items are removed.
        foreach (var item in items.ToList())
        {
            // List.Remove drops only the first equal occurrence. Removing [x] from [x,x] leaves
            // [x] and reports one x; absent items are skipped.
            if (_items.Remove(item))
            {
                removed.Add(item);
            }
        }

        if (removed.Count > 0)
        {
            // Only items that were actually removed are reported, and nothing is raised if none
            // were.
            OnItemsRemoved(removed, true);
        }
    }

    public void Clear()
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        // Clearing an empty collection raises nothing.
        if (_items.Count == 0)
        {
            return;
        }

        _items.Clear();
        OnItemsCleared();
    }

    public bool Contains(T item)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        return _items.Contains(item);
    }

    public int IndexOf(T item)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        return _items.IndexOf(item);
    }

    public T GetByIndex(int index)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        // An out-of-range index throws ArgumentOutOfRangeException from the list.
        return _items[index];
    }

    protected virtual void OnItemsCleared()
    {
        // The order here is the event, then the listeners, then Changed, the same as for additions
        // and removals.
        Cleared?.Invoke();
        _itemsEvents.ForEachListener(listener => listener.OnCollectionCleared());
        RaiseChanged();
    }

    protected virtual void OnItemsAdded(IReadOnlyCollection<T> newItems)
    {
        ItemsAdded?.Invoke(newItems);
        _itemsEvents.ForEachListener(listener => listener.OnItemsAdded(newItems));
        RaiseChanged();
    }

    protected virtual void OnItemsRemoved(IReadOnlyCollection<T> actuallyRemovedItems, bool raiseChanged)
    {
        ItemsRemoved?.Invoke(actuallyRemovedItems);
        _itemsEvents.ForEachListener(listener => listener.OnItemsRemoved(actuallyRemovedItems));
        if (raiseChanged)
        {
            RaiseChanged();
        }
    }

    private void RaiseChanged()
    {
        Changed?.Invoke();
        _changedEvent.ForEachListener(listener => listener.OnCollectionChanged());
    }

    // Event rejects NotImportant; such a collection's events are simply not thread-checked.
    private static ThreadKind EventThreadKind(ThreadKind threadKind) =>
        threadKind == ThreadKind.NotImportant ? ThreadKind.Nontrivial : threadKind;
}
