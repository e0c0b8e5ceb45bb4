/*
 * Resolves a trade side to a Color through the view's GetMaterialColor, with one fixed id per
 * side.
 */
using System;
using Android.Graphics;
using Android.Views;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Views.Extensions;


namespace Mobile.Droid.miriNex.Converters;

[Obsolete("to be renamed")]
public static class TradeSideToColorResourceIdConverter
{
    public static Color Convert(TradeSide value, View view, bool enabled = true)
    {
        // The enabled check comes first, so a disabled control gets one color for either side and
        // never throws for an unknown side.
        if (!enabled)
            return view.GetMaterialColor(2130903318);

        return value switch
        {
            TradeSide.Buy => view.GetMaterialColor(2130903323),
            TradeSide.Sell => view.GetMaterialColor(2130903302),
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }
}
