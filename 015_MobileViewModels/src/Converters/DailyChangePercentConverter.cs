using System.Globalization;
using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// The daily change of a price in percent, always signed: 0.25 gives "+0.25%", -1.5 gives
/// "-1.50%". Null shows a dash.
/// </summary>
public sealed class DailyChangePercentConverter : ValueConverter<decimal?, string>
{
    public static readonly DailyChangePercentConverter Instance = new();

    private DailyChangePercentConverter()
    {
    }

    protected override string TypedConvert(decimal? value, object parameter)
    {
        return Convert(value);
    }

    public static string Convert(decimal? value)
    {
        return value.HasValue
            ? value.Value.ToString("+0.00;-0.00;0.00", CultureInfo.CurrentCulture) + "%"
            : "—";
    }
}
