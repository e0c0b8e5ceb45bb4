using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// An optional int as an optional decimal; null stays null.
/// </summary>
public sealed class NullableIntToDecimalConverter : ValueConverter<int?, decimal?>
{
    public static readonly NullableIntToDecimalConverter Instance = new();

    private NullableIntToDecimalConverter()
    {
    }

    protected override decimal? TypedConvert(int? value, object parameter) => value;

    protected override int? TypedConvertBack(decimal? value, object parameter) => value.HasValue ? (int)decimal.Round(value.Value) : null;
}
