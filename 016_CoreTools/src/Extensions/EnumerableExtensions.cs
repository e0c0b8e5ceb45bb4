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
}
