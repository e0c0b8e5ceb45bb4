/*
 * Map kept as a one-to-one pairing in both directions, using two dictionaries so lookups work from
 * key to value and from value to key. The indexer setter removes any pair that would break that
 * pairing before storing the new one. Enumeration and Values follow the forward dictionary.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
namespace Mobile.Domain.IdMap;

public class TwoWayMap<TSource, TDest> : IEnumerable<KeyValuePair<TSource, TDest>>
{
    private readonly Dictionary<TDest, TSource> _backWayMap = new();
    private readonly Dictionary<TSource, TDest> _directWayMap = new();

    public TDest this[TSource key]
    {
        get => _directWayMap[key];
        // Example: with 1→"a" and 2→"b", setting [1] = "b" removes "a" from the reverse map,
        // removes key 2 from the forward map, then stores 1→"b" and "b"→1, leaving only one pair.
        set
        {
            if (_directWayMap.TryGetValue(key, out var oldValue))
                _backWayMap.Remove(oldValue);
            if (_backWayMap.TryGetValue(value, out var oldKey))
                _directWayMap.Remove(oldKey);
            _directWayMap[key] = value;
            _backWayMap[value] = key;
        }
    }

    public ICollection<TDest> Values => _directWayMap.Values;

    public IEnumerator GetEnumerator() => _directWayMap.GetEnumerator();

    IEnumerator<KeyValuePair<TSource, TDest>> IEnumerable<KeyValuePair<TSource, TDest>>.GetEnumerator() => 
        _directWayMap.GetEnumerator();

    public void Add(TSource source, TDest dest)
    {
        _directWayMap.Add(source, dest);
        _backWayMap.Add(dest, source);
    }

    public void Remove(TSource source)
    {
        // Removing a key that is not present does nothing.
        if (!_directWayMap.TryGetValue(source, out var dest))
            return;

        // When the forward entry exists but its reverse entry is missing, the two dictionaries
        // disagree, and this throws KeyNotFoundException instead of removing only half of the
        // pair.
        if (!_backWayMap.ContainsKey(dest))
        {
            throw new KeyNotFoundException($"{GetType().Name} not sync any more. Unable to delete value for {source}");
        }

        Remove(source, dest);
    }

    private void Remove(TSource key, TDest instance)
    {
        _backWayMap.Remove(instance);
        _directWayMap.Remove(key);
    }

    public bool TryGetKey(TDest instance, [NotNullWhen(true)] out TSource? item) =>
        _backWayMap.TryGetValue(instance, out item);

    public bool TryGetValue(TSource key, [NotNullWhen(true)] out TDest? item) => _directWayMap.TryGetValue(key, out item);

    public void Clear()
    {
        _directWayMap.Clear();
        _backWayMap.Clear();
    }
}
