namespace Core.Tools.Extensions;

public static class EnumerableExtensions
{
    public static List<T> AsList<T>(this T item) => [item];
}
