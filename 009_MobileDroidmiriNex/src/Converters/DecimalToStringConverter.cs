using System.Globalization;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// A number as text in the current culture; no number gives null. Back, text that is no number
/// gives null.
/// </summary>
public sealed class DecimalToStringConverter : ValueConverter<decimal?, string>
{
    public static readonly DecimalToStringConverter Instance = new();

    private DecimalToStringConverter()
    {
    }

    protected override string TypedConvert(decimal? value, object parameter) => value?.ToString(CultureInfo.CurrentCulture);

    protected override decimal? TypedConvertBack(string value, object parameter) =>
        decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out var number) ? number : null;
}
