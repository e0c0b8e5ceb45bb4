namespace Core.Tools.Extensions;

/// <summary>
/// Type checks written with the type argument first, e.g. viewModelType.IsAssignableTo&lt;IAppViewModel&gt;().
/// </summary>
public static class TypeExtensions
{
    /// <summary>
    /// True when a value of <paramref name="type"/> can be assigned to a variable of type T.
    /// </summary>
    public static bool IsAssignableTo<T>(this Type type) => typeof(T).IsAssignableFrom(type);
}
