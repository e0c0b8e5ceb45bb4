using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// Shows a double in a decimal field and back.
/// </summary>
public sealed class DoubleToDecimalConverter : ValueConverter<double, decimal>
{
    public static readonly DoubleToDecimalConverter Instance = new();

    private DoubleToDecimalConverter()
    {
    }

    protected override decimal TypedConvert(double value, object parameter) => (decimal)value;

    protected override double TypedConvertBack(decimal value, object parameter) => (double)value;
}
