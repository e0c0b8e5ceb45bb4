/*
 * Keeps a live, de-duplicated converted view of a source item collection, in which several source
 * items may convert to the same result value. The constructor subscribes to the source's item
 * events, then converts the items already in the source. `_sourceToResultItemsMapping` remembers
 * which result each source item produced. A result leaves the view, and is disposed if disposable,
 * only when no remaining source item maps to it. Clearing the source or disposing the view also
 * disposes the results.
 */
using System.Collections;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.Repositories.Collections.Converting.Distinct;

public sealed class ConvertedRepositoryDistinctItemsCollection<TSource, TResult> : IDisposableRepositoryItems<TResult>, IRepositoryItemsEventsListener<TSource>
{
    private readonly IRepositoryItemsConverter<TSource, TResult> _converter;
    private readonly IRepositoryItemsCollection<TResult> _internalCollection;
    private readonly IRepositoryItems<TSource> _sourceItems;
    /// <summary>
    /// Maps each converted source item to the result it produced. Several keys may share one value,
    /// so removing a key does not by itself mean the value should leave the view.
    /// </summary>
    private readonly Dictionary<TSource, TResult> _sourceToResultItemsMapping = new();

    public ConvertedRepositoryDistinctItemsCollection(IRepositoryItems<TSource> sourceItems, IRepositoryItemsConverter<TSource, TResult> converter, IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
    {
        _sourceItems = sourceItems;
        _converter = converter;
        _internalCollection = repositoryItemsCollectionFactory.Create<TResult>();

        _sourceItems.ItemsEvents.AddListener(this, true);
        
        InitializeInternalCollection();
    }

    public IEnumerator<TResult> GetEnumerator()
    {
        return _internalCollection.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    
    /// <summary>
    /// All events and counts come from the internal collection, so subscribers see changes to the
    /// converted view rather than raw source changes.
    /// </summary>
    public event Action? Cleared
    {
        add => _internalCollection.Cleared += value;
        remove => _internalCollection.Cleared -= value;
    }

    public int Count => _internalCollection.Count;

    public event RepositoryItemsAddedEventHandler<TResult>? ItemsAdded
    {
        add => _internalCollection.ItemsAdded += value;
        remove => _internalCollection.ItemsAdded -= value;
    }

    public event RepositoryItemsRemovedEventHandler<TResult>? ItemsRemoved
    {
        add => _internalCollection.ItemsRemoved += value;
        remove => _internalCollection.ItemsRemoved -= value;
    }

    public event Action? Changed
    {
        add => _internalCollection.Changed += value;
        remove => _internalCollection.Changed -= value;
    }
    
    public IEvent<IRepositoryItemsEventsListener<TResult>> ItemsEvents => _internalCollection.ItemsEvents;

    public IEvent<IRepositoryItemsChangedEventListener> ChangedEvent => _internalCollection.ChangedEvent;

    void IRepositoryItemsEventsListener<TSource>.OnCollectionCleared()
    {
        // The snapshot is taken before clearing so the old results can still be disposed once the
        // mapping and the internal collection are empty.
        var currentItems = _internalCollection.ToList();
        _sourceToResultItemsMapping.Clear();
        _internalCollection.Clear();
        
        DisposeItems(currentItems);
    }

    void IRepositoryItemsEventsListener<TSource>.OnItemsAdded(IReadOnlyCollection<TSource> items)
    {
        _internalCollection.AddRange(PrepareConvertedItems(items));
    }

    void IRepositoryItemsEventsListener<TSource>.OnItemsRemoved(IReadOnlyCollection<TSource> items)
    {
        List<TResult> convertedItemsToRemove = new();
        
        foreach (var item in items)
        {
            // The indexer throws KeyNotFoundException for a source item that was never mapped, so
            // removed items are expected to have gone through PrepareConvertedItems first.
            var cachedConvertedItem = _sourceToResultItemsMapping[item];
            _sourceToResultItemsMapping.Remove(item);

            // ContainsValue scans every remaining mapping. For example, if A and B both map to X,
            // removing A leaves B→X, so X stays; removing B later removes X and disposes it.
            if (!_sourceToResultItemsMapping.ContainsValue(cachedConvertedItem))
                convertedItemsToRemove.Add(cachedConvertedItem);
        }

        _internalCollection.RemoveRange(convertedItemsToRemove);
        
        DisposeItems(convertedItemsToRemove);
    }

    private void InitializeInternalCollection()
    {
        _internalCollection.AddRange(PrepareConvertedItems(_sourceItems));
    }

    /// <summary>
    /// Calls the converter once per source item not yet mapped and skips items already mapped. A
    /// result joins the returned set only if the internal collection does not hold it yet, and the
    /// HashSet drops repeats within one batch. For example, if A and B both convert to X, both
    /// mappings are stored but X is added once.
    /// </summary>
    private HashSet<TResult> PrepareConvertedItems(IEnumerable<TSource> repositoryItems)
    {
        var itemsToAdd = new HashSet<TResult>();
        
        foreach (var item in repositoryItems)
        {
            if (!_sourceToResultItemsMapping.ContainsKey(item))
            {
                TResult convertedItem = _converter.Convert(item);
                
                _sourceToResultItemsMapping.Add(item, convertedItem);

                if (!_internalCollection.Contains(convertedItem))
                    itemsToAdd.Add(convertedItem);
            }
        }

        return itemsToAdd;
    }

    private static void DisposeItems(IReadOnlyCollection<TResult> items)
    {
        foreach (var item in items)
            item.DisposeIfDisposable();
    }

    public void Dispose()
    {
        _sourceItems.ItemsEvents.RemoveListener(this);
        // The source listener is removed first, so no source event arrives while the remaining
        // results are disposed.
        DisposeItems(_internalCollection);
    }
}
