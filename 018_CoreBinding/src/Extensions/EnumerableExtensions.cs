using System.Collections;

namespace Core.Binding.Extensions;

/// <summary>
/// Counting, indexing and searching a non-generic items source, using IList where the source is
/// one and walking the enumeration otherwise.
/// </summary>
public static class EnumerableExtensions
{
    public static int GetCount(this IEnumerable items)
    {
        if (items == null)
        {
            return 0;
        }

        if (items is ICollection collection)
        {
            return collection.Count;
        }

        var count = 0;
        var enumerator = items.GetEnumerator();
        while (enumerator.MoveNext())
        {
            count++;
        }

        return count;
    }

    /// <summary>
    /// The index of the first item equal to <paramref name="item"/>, or -1.
    /// </summary>
    public static int GetPosition(this IEnumerable items, object item)
    {
        if (items == null)
        {
            return -1;
        }

        if (items is IList list)
        {
            return list.IndexOf(item);
        }

        var index = 0;
        foreach (var candidate in items)
        {
            if (Equals(candidate, item))
            {
                return index;
            }

            index++;
        }

        return -1;
    }

    /// <summary>
    /// The item at <paramref name="position"/>, or null when the position is outside the items.
    /// </summary>
    public static object ElementAt(this IEnumerable items, int position)
    {
        if (items == null || position < 0)
        {
            return null;
        }

        if (items is IList list)
        {
            return position < list.Count ? list[position] : null;
        }

        var index = 0;
        foreach (var item in items)
        {
            if (index == position)
            {
                return item;
            }

            index++;
        }

        return null;
    }
}
