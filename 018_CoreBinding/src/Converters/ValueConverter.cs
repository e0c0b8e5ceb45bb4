using System.Globalization;
using System.Reflection;

namespace Core.Binding.Converters;

/// <summary>
/// Base of the typed converters: derived classes write <see cref="TypedConvert"/> and, when the
/// binding writes back, <see cref="TypedConvertBack"/>. Values of another type are changed to
/// <typeparamref name="TFrom"/> first where possible; null becomes the default of the type.
/// </summary>
public abstract class ValueConverter<TFrom, TTo> : IValueConverter
{
    protected abstract TTo TypedConvert(TFrom value, object parameter);

    /// <summary>
    /// Not every converter converts back; those that do not throw <see cref="NotSupportedException"/>,
    /// and a binding then leaves its source unchanged.
    /// </summary>
    protected virtual TFrom TypedConvertBack(TTo value, object parameter)
    {
        throw new NotSupportedException($"{GetType().Name} does not convert back");
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return TypedConvert(ValueCast.To<TFrom>(value), parameter);
    }

    /// <summary>
    /// A direct call from code, outside a binding: no target type or culture.
    /// </summary>
    public object Convert(object value, object parameter) => TypedConvert(ValueCast.To<TFrom>(value), parameter);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return TypedConvertBack(ValueCast.To<TTo>(value), parameter);
    }
}
