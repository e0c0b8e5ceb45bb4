namespace Core.Tools.Extensions;

public static class CollectionExtensions
{
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (var item in items)
        {
            action(item);
        }
    }

    /// <summary>
    /// Adds the items one by one, in order, to any collection (List has its own AddRange).
    /// </summary>
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        foreach (var item in items)
        {
            collection.Add(item);
        }
    }

    public static bool IsEmpty<T>(this IEnumerable<T> items) => !items.Any();

    public static bool IsNotEmpty<T>(this IEnumerable<T> items) => items.Any();

    /// <summary>
    /// The items' ToString joined by the separator (", " by default); null items give "null".
    /// </summary>
    public static string JoinToString<T>(this IEnumerable<T> items, string separator = ", ") =>
        string.Join(separator, items.Select(item => item?.ToString() ?? "null"));

    public static void DisposeAll<T>(this IEnumerable<T> items) where T : IDisposable
    {
        foreach (var item in items.ToList())
        {
            item?.Dispose();
        }
    }

    /// <summary>
    /// Disposes the items that are IDisposable and skips the others.
    /// </summary>
    public static void DisposeAllDisposable<T>(this IEnumerable<T> items)
    {
        foreach (var item in items.ToList())
        {
            (item as IDisposable)?.Dispose();
        }
    }

    /// <summary>
    /// True for a null or empty sequence.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this IEnumerable<T> items) => items == null || !items.Any();

    /// <summary>
    /// A new array with the items of the first array followed by those of the second.
    /// </summary>
    public static T[] ConcatArrays<T>(this T[] first, T[] second)
    {
        var result = new T[first.Length + second.Length];
        first.CopyTo(result, 0);
        second.CopyTo(result, first.Length);
        return result;
    }

    /// <summary>
    /// A new array with the items of the first collection followed by those of the second.
    /// </summary>
    public static T[] ConcatArrays<T>(this ICollection<T> first, ICollection<T> second)
    {
        var result = new T[first.Count + second.Count];
        first.CopyTo(result, 0);
        second.CopyTo(result, first.Count);
        return result;
    }
}
