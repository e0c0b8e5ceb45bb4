using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// True when the value equals the converter parameter.
/// </summary>
public sealed class EqualsToBooleanConverter : ValueConverter<object, bool>
{
    public static readonly EqualsToBooleanConverter Instance = new();

    private EqualsToBooleanConverter()
    {
    }

    protected override bool TypedConvert(object value, object parameter) => Equals(value, parameter);
}
