using System.Globalization;
using Core.Binding.Converters;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Controls.Protections.Items;

/// <summary>
/// An estimated number as text: "~" before it, then put into the template given as the converter
/// parameter (such as "Distance: {0}"); with no template the text alone. No number gives an empty
/// string.
/// </summary>
public sealed class EstimatedToStringConverter : ValueConverter<decimal?, string>
{
    public static readonly EstimatedToStringConverter Instance = new();

    private EstimatedToStringConverter()
    {
    }

    protected override string TypedConvert(decimal? value, object parameter)
    {
        if (value == null)
            return string.Empty;

        var estimated = $"{Generic.TildaSign} {value.Value.ToString(CultureInfo.CurrentCulture)}";

        return parameter is string template && !string.IsNullOrEmpty(template)
            ? string.Format(CultureInfo.CurrentCulture, template, estimated)
            : estimated;
    }
}
