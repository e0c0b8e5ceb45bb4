using System.Globalization;
using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// The daily change of a price in pips, always signed with one decimal: 12.34 gives "+12.3",
/// -5 gives "-5.0". Null shows a dash.
/// </summary>
public sealed class DailyChangePipsConverter : ValueConverter<decimal?, string>
{
    public static readonly DailyChangePipsConverter Instance = new();

    private DailyChangePipsConverter()
    {
    }

    protected override string TypedConvert(decimal? value, object parameter)
    {
        return Convert(value);
    }

    public static string Convert(decimal? value)
    {
        return value.HasValue
            ? value.Value.ToString("+0.0;-0.0;0.0", CultureInfo.CurrentCulture)
            : "—";
    }
}
