using System.Globalization;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Views.Blotter.Converters;

/// <summary>
/// A return given as a rate (0.125) shown in percent with its sign: "+12.50%", "-3.00%", "0.00%".
/// </summary>
public sealed class RoiValueInRateToFormattedStringConverter : ValueConverter<decimal, string>
{
    public static readonly RoiValueInRateToFormattedStringConverter Instance = new();

    private RoiValueInRateToFormattedStringConverter()
    {
    }

    protected override string TypedConvert(decimal value, object parameter)
    {
        var percent = value * 100m;
        var sign = percent > 0 ? "+" : string.Empty;
        return sign + percent.ToString("0.00", CultureInfo.CurrentCulture) + "%";
    }
}
