namespace Core.Tools.Extensions;

public static class DictionaryExtensions
{
    public static TValue GetItemOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default) =>
        dictionary.TryGetValue(key, out var value) ? value : defaultValue;

    public static TValue GetItemOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default) =>
        dictionary.TryGetValue(key, out var value) ? value : defaultValue;

    public static TValue GetItemOrDefault<TKey, TValue>(this SortedDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default) =>
        dictionary.TryGetValue(key, out var value) ? value : defaultValue;

    public static TValue GetItemOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default) =>
        dictionary.TryGetValue(key, out var value) ? value : defaultValue;

    /// <summary>
    /// The value under the key; when there is none, the factory's value is stored and returned.
    /// </summary>
    public static TValue GetOrCreateItem<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> factory)
    {
        if (!dictionary.TryGetValue(key, out var value))
        {
            value = factory();
            dictionary[key] = value;
        }

        return value;
    }

    /// <summary>
    /// The value under the key; when there is none, a new TValue (zero for a number) is stored and
    /// returned.
    /// </summary>
    public static TValue GetOrCreateItem<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) where TValue : new() =>
        ((IDictionary<TKey, TValue>)dictionary).GetOrCreateItem(key, () => new TValue());

    public static TValue GetOrCreateItem<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> factory) =>
        ((IDictionary<TKey, TValue>)dictionary).GetOrCreateItem(key, factory);

    public static TValue GetOrCreateItem<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> factory) =>
        ((IDictionary<TKey, TValue>)dictionary).GetOrCreateItem(key, () => factory(key));

    /// <summary>
    /// The entries as "key=value" pairs separated by commas, for logs.
    /// </summary>
    public static string AsString<TKey, TValue>(this IDictionary<TKey, TValue> dictionary) =>
        string.Join(", ", dictionary.Select(pair => $"{pair.Key}={pair.Value}"));
}
