using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Whether a text has content: false for null or empty, true otherwise (e.g. an error message
/// turning a field's error state on).
/// </summary>
public sealed class NullOrEmptyStringToFalseOtherwiseToTrueConverter : ValueConverter<string, bool>
{
    public static readonly NullOrEmptyStringToFalseOtherwiseToTrueConverter Instance = new();

    private NullOrEmptyStringToFalseOtherwiseToTrueConverter()
    {
    }

    public bool Convert(string value) => !string.IsNullOrEmpty(value);

    protected override bool TypedConvert(string value, object parameter) => Convert(value);
}
