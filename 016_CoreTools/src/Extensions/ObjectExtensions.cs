using System.Runtime.CompilerServices;

namespace Core.Tools.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// The value itself; a null value throws, naming the expression that gave it.
    /// </summary>
    public static T NotNull<T>(this T value, [CallerArgumentExpression(nameof(value))] string expression = null) =>
        value is null ? throw new InvalidOperationException($"'{expression}' is null") : value;

    public static T NotNull<T>(this T? value, [CallerArgumentExpression(nameof(value))] string expression = null) where T : struct =>
        value ?? throw new InvalidOperationException($"'{expression}' is null");

    /// <summary>
    /// The value's ToString, or nullValue ("null" by default) for null.
    /// </summary>
    public static string ToStringOrNullValue<T>(this T value, string nullValue = "null") => value?.ToString() ?? nullValue;

    public static T[] AsArray<T>(this T item) => [item];

    /// <summary>
    /// The result of func applied to the value, so a value can be transformed inside an expression.
    /// </summary>
    public static TResult Let<T, TResult>(this T value, Func<T, TResult> func) => func(value);

    public static bool In<T>(this T value, params T[] values) => values.Contains(value);

    public static bool NotIn<T>(this T value, params T[] values) => !values.Contains(value);

    public static void DisposeIfDisposable<T>(this T value) => (value as IDisposable)?.Dispose();

    public static bool IsNull<T>(this T value) where T : class => value == null;

    public static bool IsNotNull<T>(this T value) where T : class => value != null;

    /// <summary>
    /// The value cast to T; a value of another type throws InvalidCastException, null stays null.
    /// </summary>
    public static T CastTo<T>(this object value) => (T)value;
}
