using System.Globalization;

namespace Core.Binding.Converters;

/// <summary>
/// Changes a boxed value to the type a converter or a target expects.
/// </summary>
internal static class ValueCast
{
    public static T To<T>(object value)
    {
        return value switch
        {
            T typed => typed,
            null => default,
            _ => (T)ChangeType(value, typeof(T))
        };
    }

    /// <summary>
    /// Null gives the default of value types; enums, nullables and IConvertible values are changed;
    /// anything else that is not assignable is returned as it is (the setter then reports the mismatch).
    /// </summary>
    public static object ChangeType(object value, Type type)
    {
        if (type == null || type == typeof(object))
            return value;

        if (value == null)
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;

        if (type.IsInstanceOfType(value))
            return value;

        var underlying = Nullable.GetUnderlyingType(type) ?? type;

        if (underlying.IsEnum)
        {
            if (value is string name)
                return Enum.Parse(underlying, name);
            return Enum.ToObject(underlying, value);
        }

        if (underlying == typeof(string))
            return System.Convert.ToString(value, CultureInfo.CurrentCulture);

        if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
            return System.Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);

        return value;
    }
}
