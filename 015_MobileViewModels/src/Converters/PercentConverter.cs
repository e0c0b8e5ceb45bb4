using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// A fraction shown as a percentage: 0.618 shows as 61.8, and 50 entered gives 0.5.
/// </summary>
public sealed class PercentConverter : ValueConverter<double, decimal>
{
    public static readonly PercentConverter Instance = new();

    private PercentConverter()
    {
    }

    protected override decimal TypedConvert(double value, object parameter) => (decimal)value * 100;

    protected override double TypedConvertBack(decimal value, object parameter) => (double)(value / 100);
}
