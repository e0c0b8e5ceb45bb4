/*
 * Gives the text colour drawn on a chart target level line, or null when the level type needs no
 * explicit colour.
 */
using Android.Graphics;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BbspTargetLevelTypeToLineFontColorConverter : ValueConverter<BbspLevelType, Color?>
{
    protected override Color? TypedConvert(BbspLevelType value, object parameter)
    {
        // BuyLimit, SellStop and Forecast get white text. These are the same types that get a
        // coloured background from the background combiner. All other types return null.
        return value switch
        {
            BbspLevelType.BuyLimit or BbspLevelType.SellStop or BbspLevelType.Forecast => Color.White,
            _ => null,
        };
    }

    public static readonly BbspTargetLevelTypeToLineFontColorConverter Instance = new BbspTargetLevelTypeToLineFontColorConverter();
}
