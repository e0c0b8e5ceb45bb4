using Android.Graphics;
using Android.Views;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Colour of a daily change: positive for a rise, negative for a fall, neutral for no change or
/// no value.
/// </summary>
public static class DailyChangeToColorConverter
{
    public static Color Convert(ISymbolPriceDeviation deviation, View view)
    {
        var value = deviation?.Value;
        var attribute = value > 0 ? Resource.Attribute.colorPositive
            : value < 0 ? Resource.Attribute.colorNegative
            : Resource.Attribute.colorNeutral;

        return view.GetMaterialColor(attribute);
    }
}
