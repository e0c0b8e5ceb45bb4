namespace Core.Tools.Extensions;

public static class EnumerableExtensions
{
    public static List<T> AsList<T>(this T item) => [item];

    /// <summary>
    /// Index of the first item that matches, or -1.
    /// </summary>
    public static int IndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate)
    {
        var index = 0;
        foreach (var item in items)
        {
            if (predicate(item))
            {
                return index;
            }

            index++;
        }

        return -1;
    }

    /// <summary>
    /// Index of the first item equal to <paramref name="value"/>, or -1.
    /// </summary>
    public static int IndexOf<T>(this IEnumerable<T> items, T value) =>
        items.IndexOf(item => EqualityComparer<T>.Default.Equals(item, value));

    /// <summary>
    /// Index of the first item equal to <paramref name="value"/> in an untyped sequence, or -1
    /// (also for a null sequence).
    /// </summary>
    public static int IndexOf(this global::System.Collections.IEnumerable items, object value)
    {
        if (items == null)
        {
            return -1;
        }

        var index = 0;
        foreach (var item in items)
        {
            if (Equals(item, value))
            {
                return index;
            }

            index++;
        }

        return -1;
    }

    /// <summary>
    /// The items without those equal to item (a null item removes nothing but nulls).
    /// </summary>
    public static IEnumerable<T> Except<T>(this IEnumerable<T> items, T item)
    {
        var comparer = EqualityComparer<T>.Default;
        return items.Where(candidate => !comparer.Equals(candidate, item));
    }

    /// <summary>
    /// The items that are not null.
    /// </summary>
    public static IEnumerable<T> ExceptNull<T>(this IEnumerable<T> items) where T : class => items.Where(item => item is not null);

    /// <summary>
    /// The values of the items that have one.
    /// </summary>
    public static IEnumerable<T> ExceptNull<T>(this IEnumerable<T?> items) where T : struct =>
        items.Where(item => item.HasValue).Select(item => item!.Value);

    /// <summary>
    /// Whether both sequences hold the same items the same number of times, in any order.
    /// </summary>
    public static bool AreEquivalent<T>(this IEnumerable<T> first, IEnumerable<T> second)
    {
        var counts = new Dictionary<T, int>();
        var nullCount = 0;
        foreach (var item in first)
        {
            if (item is null)
            {
                nullCount++;
                continue;
            }

            counts[item] = counts.TryGetValue(item, out var count) ? count + 1 : 1;
        }

        foreach (var item in second)
        {
            if (item is null)
            {
                if (--nullCount < 0)
                {
                    return false;
                }

                continue;
            }

            if (!counts.TryGetValue(item, out var count) || count == 0)
            {
                return false;
            }

            counts[item] = count - 1;
        }

        return nullCount == 0 && counts.Values.All(count => count == 0);
    }
}
