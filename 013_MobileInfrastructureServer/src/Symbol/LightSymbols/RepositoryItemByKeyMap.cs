/*
 * Keeps a dictionary from a computed key to item over an observable item collection, for lookups
 * by key. It is filled from the collection's current items at construction and then kept in step
 * through the collection's added, removed and cleared events until Dispose detaches them. When
 * several items share a key, the first one indexed stays. The factory builds instances for the
 * container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Server.Symbol.LightSymbols;

public sealed class RepositoryItemByKeyMap<TItem, TKey> :  IRepositoryItemByKeyMap<TItem, TKey> 
{
    private readonly IRepositoryItems<TItem> _items;
    private readonly Func<TItem, TKey> _keyGetter;
    /// <summary>
    /// Not readonly because InitMap assigns it; after construction it is never null.
    /// </summary>
    private Dictionary<TKey, TItem> _map;

    public RepositoryItemByKeyMap(IRepositoryItems<TItem> items, Func<TItem, TKey> keyGetter)
    {
        _items = items;
        _keyGetter = keyGetter;
        // Seeding runs before the subscriptions, so existing items are indexed directly and later
        // changes come in through events.
        InitMap();
        _items.ItemsAdded += OnSourceCollectionItemsAdded;
        _items.ItemsRemoved += OnSourceCollectionItemsRemoved;
        _items.Cleared += OnSourceCollectionItemsCleared;
    }

    public bool TryGetItemByKey(TKey key, out TItem? foundItem)
    {
        return _map.TryGetValue(key, out foundItem);
    }

    public bool ContainsKey(TKey key)
    {
        return _map.ContainsKey(key);
    }

    private void OnSourceCollectionItemsCleared()
    {
        _map.Clear();
    }

    private void OnSourceCollectionItemsRemoved(IEnumerable<TItem> removedItems)
    {
        foreach (TItem removedItem in removedItems)
        {
            RemoveItemFromMap(removedItem);
        }
    }

    /// <summary>
    /// Removal goes by key alone: if items A and B both have key 5 and A is indexed, removing B
    /// deletes the key-5 entry that points at A.
    /// </summary>
    private void RemoveItemFromMap(TItem item)
    {
        _map.Remove(_keyGetter.Invoke(item));
    }

    private void OnSourceCollectionItemsAdded(IEnumerable<TItem> newItems)
    {
        foreach (TItem newItem in newItems)
        {
            AddItemToMap(newItem);
        }
    }

    private void InitMap()
    {
        _map = new Dictionary<TKey, TItem>();
        List<TItem> items = _items.ToList();

        foreach (TItem item in items)
        {
            AddItemToMap(item);
        }
    }

    private void AddItemToMap(TItem item)
    {
        var key = _keyGetter.Invoke(item);

        // The first item seen for a key is kept; a later item with the same key neither overwrites
        // it nor throws.
        if (!_map.ContainsKey(key))
        {
            _map[key] = item;
        }
    }

    public void Dispose()
    {
        _items.ItemsAdded -= OnSourceCollectionItemsAdded;
        _items.ItemsRemoved -= OnSourceCollectionItemsRemoved;
        _items.Cleared -= OnSourceCollectionItemsCleared;
    }
}

[Export(typeof(IRepositoryItemByKeyMapFactory))]
public class RepositoryItemByKeyMapFactory : IRepositoryItemByKeyMapFactory
{
    public IRepositoryItemByKeyMap<TItem, TKey> CreateMap<TItem, TKey>(IRepositoryItems<TItem> repositoryItems,
        Func<TItem, TKey> keyGetter)
    {
        return new RepositoryItemByKeyMap<TItem, TKey>(repositoryItems, keyGetter);
    }
}
