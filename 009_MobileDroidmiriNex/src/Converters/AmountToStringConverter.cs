using System.Globalization;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// An amount as text in the current culture and back; text that is no number gives zero.
/// </summary>
public sealed class AmountToStringConverter : ValueConverter<decimal, string>
{
    public static readonly AmountToStringConverter Instance = new();

    private AmountToStringConverter()
    {
    }

    protected override string TypedConvert(decimal value, object parameter) => value.ToString(CultureInfo.CurrentCulture);

    protected override decimal TypedConvertBack(string value, object parameter) =>
        decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out var amount) ? amount : 0m;
}
