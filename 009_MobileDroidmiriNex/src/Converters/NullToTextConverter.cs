using System.Globalization;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Shows a fixed text for a null value and hands any other value to the wrapped converter.
/// </summary>
public sealed class NullToTextConverter<T> : ValueConverter<T, string>
{
    private readonly ValueConverter<T, string> _converter;
    private readonly string _nullText;

    public NullToTextConverter(ValueConverter<T, string> converter, string nullText)
    {
        _converter = converter;
        _nullText = nullText;
    }

    protected override string TypedConvert(T value, object parameter)
        => value is null ? _nullText : (string)_converter.Convert(value, typeof(string), parameter, CultureInfo.CurrentUICulture);
}
