using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// Shows an int in a decimal field; back, the field's value is rounded to the nearest int.
/// </summary>
public sealed class IntToDecimalConverter : ValueConverter<int, decimal>
{
    public static readonly IntToDecimalConverter Instance = new();

    private IntToDecimalConverter()
    {
    }

    protected override decimal TypedConvert(int value, object parameter) => value;

    protected override int TypedConvertBack(decimal value, object parameter) => (int)decimal.Round(value);
}
