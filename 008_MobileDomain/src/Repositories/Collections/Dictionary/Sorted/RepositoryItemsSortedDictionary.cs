using System.Diagnostics.CodeAnalysis;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.Repositories.Collections.Dictionary.Sorted;

/// <summary>
/// Same contract as RepositoryItemsDictionary, backed by SortedDictionary. Keys enumerate in
/// ascending order under Comparer&lt;TKey&gt;.Default, which throws InvalidOperationException if
/// TKey is not comparable.
/// </summary>
public class RepositoryItemsSortedDictionary<TKey, TItem> : RepositoryItemsCollection<TItem>, IRepositoryItemsDictionary<TKey, TItem> where TKey : notnull
{
    private readonly SortedDictionary<TKey, TItem> _dictionary;
    private readonly Func<TItem, TKey> _keyGetter;

    /// <param name="items">The items with which to fill the dictionary.</param>
    /// <param name="keyGetter">The key getter from the item.</param>
    /// <param name="threadKind">
    /// The thread kind that is owning this object and that will be able to read and change the items collection and
    /// its items. Default is <see cref="ThreadKind.Main"/>.
    /// </param>
    public RepositoryItemsSortedDictionary(IEnumerable<TItem> items, Func<TItem, TKey> keyGetter, ThreadKind threadKind = ThreadKind.Main) : base(items = items.ToList(), threadKind)
    {
        _keyGetter = keyGetter;
        _dictionary = new SortedDictionary<TKey, TItem>();
        // A duplicate key among the initial items throws ArgumentException.
        AddItemsToDictionary(items);
    }

    /// <param name="keyGetter">The key getter from the item.</param>
    /// <param name="threadKind">
    /// The thread kind that is owning this object and that will be able to read and change the items collection and
    /// its items. Default is <see cref="ThreadKind.Main"/>.
    /// </param>
    public RepositoryItemsSortedDictionary(Func<TItem, TKey> keyGetter, ThreadKind threadKind = ThreadKind.Main) : this(Enumerable.Empty<TItem>(), keyGetter, threadKind)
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
            // Removing through the base collection lets OnItemsRemoved drop the key. An absent key
            // does nothing.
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
    /// Not atomic. With keys 1, 2, 2, the first two items stay and the third throws
    /// ArgumentException.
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
        // Cleared before the base call, so lookups already match when base.OnItemsCleared runs.
        _dictionary.Clear();
        
        base.OnItemsCleared();
    }

    protected override void OnItemsAdded(IReadOnlyCollection<TItem> newItems)
    {
        AddItemsToDictionary(newItems);

        base.OnItemsAdded(newItems);
    }

    protected override void OnItemsRemoved(IReadOnlyCollection<TItem> actuallyRemovedItems, bool raiseChanged)
    {
        // The key getter must still return the item's original key, or its entry stays in the
        // dictionary.
        foreach (var item in actuallyRemovedItems)
            _dictionary.Remove(_keyGetter(item));

        base.OnItemsRemoved(actuallyRemovedItems, raiseChanged);
    }
}
