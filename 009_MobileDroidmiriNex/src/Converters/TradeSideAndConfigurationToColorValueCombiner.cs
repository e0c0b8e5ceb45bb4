using Android.Graphics;
using Core.Binding.Combiners;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Colors;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The chart's buy-line or sell-line colour for a trade side. Without a configuration the colour
/// is transparent.
/// </summary>
public sealed class TradeSideAndConfigurationToColorValueCombiner : ValueCombiner<TradeSide, IChartColorConfiguration, Color>
{
    public static readonly TradeSideAndConfigurationToColorValueCombiner Instance = new();

    private TradeSideAndConfigurationToColorValueCombiner()
    {
    }

    protected override Color Convert(TradeSide tradeSide, IChartColorConfiguration configuration)
    {
        if (configuration is null)
            return Color.Transparent;

        return (tradeSide == TradeSide.Buy ? configuration.BuyLines : configuration.SellLines).ToAndroidColor();
    }
}
