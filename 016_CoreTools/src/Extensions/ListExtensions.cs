namespace Core.Tools.Extensions;

public static class ListExtensions
{
    /// <summary>
    /// A new array with count items of the list starting at index.
    /// </summary>
    public static T[] GetArray<T>(this List<T> list, int index, int count)
    {
        var result = new T[count];
        list.CopyTo(index, result, 0, count);
        return result;
    }

    /// <summary>
    /// A new array with count items of the list starting at index.
    /// </summary>
    public static T[] GetArray<T>(this IList<T> list, int index, int count)
    {
        if (list is List<T> concreteList)
        {
            return concreteList.GetArray(index, count);
        }

        var result = new T[count];
        for (var i = 0; i < count; i++)
        {
            result[i] = list[index + i];
        }

        return result;
    }

    /// <summary>
    /// Removes the items that match and returns them, in list order.
    /// </summary>
    public static IReadOnlyCollection<T> RemoveMatchingItems<T>(this List<T> list, Predicate<T> match)
    {
        var removed = list.FindAll(match);
        list.RemoveAll(match);
        return removed;
    }
}
