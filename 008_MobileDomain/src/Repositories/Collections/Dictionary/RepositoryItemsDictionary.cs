using System.Diagnostics.CodeAnalysis;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.Repositories.Collections.Dictionary;

/// <summary>
/// Generic repository items collection which stores the items also in the key-indexed dictionary.
/// Can represent a database table or not.
/// Note the items are stored in collection too, so changes to the dictionary will be reflected in the collection too.
/// </summary>
/// <typeparam name="TKey">The type of the key by which the items will be indexed by.</typeparam>
/// <typeparam name="TItem">The type of the item that this repository-items dictionary stores.</typeparam>
public class RepositoryItemsDictionary<TKey, TItem> : RepositoryItemsCollection<TItem>, IRepositoryItemsDictionary<TKey, TItem> where TKey : notnull
{
    /// <summary>
    /// Mirrors the base collection's items by key and is kept in step only through the OnItems
    /// overrides. Items must therefore be changed through the collection, never through this field.
    /// </summary>
    private readonly Dictionary<TKey, TItem> _dictionary;
    private readonly Func<TItem, TKey> _keyGetter;

    /// <param name="items">The items with which to fill the dictionary.</param>
    /// <param name="keyGetter">The key getter from the item.</param>
    /// <param name="threadKind">
    /// The thread kind that is owning this object and that will be able to read and change the items collection and
    /// its items. Default is <see cref="ThreadKind.Main"/>.
    /// </param>
    public RepositoryItemsDictionary(IEnumerable<TItem> items, Func<TItem, TKey> keyGetter, ThreadKind threadKind = ThreadKind.Main) : base(items = items.ToList(), threadKind)
    {
        // Must be assigned before AddItemsToDictionary, which calls it for every item.
        _keyGetter = keyGetter;
        _dictionary = new Dictionary<TKey, TItem>();
        // A duplicate key among the initial items throws ArgumentException here.
        AddItemsToDictionary(items);
    }

    /// <param name="keyGetter">The key getter from the item.</param>
    /// <param name="threadKind">
    /// The thread kind that is owning this object and that will be able to read and change the items collection and
    /// its items. Default is <see cref="ThreadKind.Main"/>.
    /// </param>
    public RepositoryItemsDictionary(Func<TItem, TKey> keyGetter, ThreadKind threadKind = ThreadKind.Main) : this(Enumerable.Empty<TItem>(), keyGetter, threadKind)
    {

    }

    /// <summary>
    /// Returns the item with given key. Error is thrown if item with given key is not found.
    /// </summary>
    public TItem this[TKey id]
    {
        get
        {
            ThreadAssert.AlwaysThreadIs(ThreadKind);
            return _dictionary[id];
        }
    }

    public IEnumerable<TKey> Keys => _dictionary.Keys;

    public bool TryGetValue(TKey key, [MaybeNullWhen(false)]out TItem item)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        return _dictionary.TryGetValue(key, out item);
    }

    public bool ContainsKey(TKey key)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        return _dictionary.ContainsKey(key);
    }

    /// <summary>
    /// Removes the items under given key from the collection if any.
    /// </summary>
    /// <param name="key"></param>
    public void RemoveByKey(TKey key)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        if (_dictionary.TryGetValue(key, out var item))
        {
            // Removing through the base collection lets OnItemsRemoved drop the key as well. An
            // absent key does nothing.
            Remove(item);
        }
    }

    /// <summary>
    /// Returns the item with given key or given default value if the key is not found.
    /// </summary>
    public TItem GetItemOrDefault(TKey key, TItem defaultItem)
    {
        ThreadAssert.AlwaysThreadIs(ThreadKind);
        return _dictionary.GetItemOrDefault(key, defaultItem);
    }

    /// <summary>
    /// A batch is not atomic. With keys 1, 2, 2, items 1 and 2 stay in the dictionary and the third
    /// item throws ArgumentException.
    /// </summary>
    private void AddItemsToDictionary(IEnumerable<TItem> items)
    {
        foreach (var item in items)
        {
            TKey key = _keyGetter(item);
            if (_dictionary.ContainsKey(key))
                throw new ArgumentException($"Key {key} was already added to dictionary. Value is: {item}.");
            else
                _dictionary[key] = item;
        }
    }

    protected override void OnItemsCleared()
    {
        // The dictionary is cleared before the base call, so it already matches the collection
        // when base.OnItemsCleared runs.
        _dictionary.Clear();
        
        base.OnItemsCleared();
    }

    protected override void OnItemsAdded(IReadOnlyCollection<TItem> newItems)
    {
        // If a duplicate key throws here, base.OnItemsAdded is never reached.
        AddItemsToDictionary(newItems);

        base.OnItemsAdded(newItems);
    }

    protected override void OnItemsRemoved(IReadOnlyCollection<TItem> actuallyRemovedItems, bool raiseChanged)
    {
        // The key is recomputed from the item. The key getter must therefore return the same key
        // as when the item was added, or the old entry stays behind.
        foreach (var item in actuallyRemovedItems)
            _dictionary.Remove(_keyGetter(item));

        base.OnItemsRemoved(actuallyRemovedItems, raiseChanged);
    }
}
