using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// An optional double as an optional decimal; null stays null.
/// </summary>
public sealed class NullableDoubleToDecimalConverter : ValueConverter<double?, decimal?>
{
    public static readonly NullableDoubleToDecimalConverter Instance = new();

    private NullableDoubleToDecimalConverter()
    {
    }

    protected override decimal? TypedConvert(double? value, object parameter) => value.HasValue ? (decimal)value.Value : null;

    protected override double? TypedConvertBack(decimal? value, object parameter) => value.HasValue ? (double)value.Value : null;
}
