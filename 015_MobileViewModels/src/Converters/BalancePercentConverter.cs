/*
 * Turns an optional balance percentage into localized display text, through the singleton
 * converter or the static helper.
 */
using System;
using Core.Tools.Extensions;
using Core.Binding.Converters;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Converters;

public sealed class BalancePercentConverter : ValueConverter<decimal?, string>
{
    public static readonly BalancePercentConverter Instance = new();

    private BalancePercentConverter()
    {
    }

    protected override string TypedConvert(decimal? value, object parameter)
    {
        return Convert(value);
    }

    public static string Convert(decimal? value)
    {
        // Up to two decimals are kept and trailing zeros are dropped, so 12.5 gives "12.5%" and 7
        // gives "7%". Null shows a dash.
        var formattedNumber = value.HasValue ? $"{value.Value:0.##}%" : "—";
        return MobileStrings.Protection_Balance_0.Format(formattedNumber);
    }
}
