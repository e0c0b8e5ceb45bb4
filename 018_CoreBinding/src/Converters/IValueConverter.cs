using System.Globalization;

namespace Core.Binding.Converters;

/// <summary>
/// Converts a source value for the target of a binding, and back for two-way bindings.
/// </summary>
public interface IValueConverter
{
    object Convert(object value, Type targetType, object parameter, CultureInfo culture);

    object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
}
