/*
 * Maps a chart plot type to the drawable id of its chart-type icon.
 */
using System;
using Core.Binding.Converters;
using Mobile.Domain.Chart;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ChartPlotTypeToDrawableIdConverter : ValueConverter<ChartPlotType, int>
{
    private ChartPlotTypeToDrawableIdConverter()
    {
    }

    protected override int TypedConvert(ChartPlotType value, object b)
    {
        return Convert(value);
    }

    /// <summary>
    /// Unlike most converters here, unknown plot types do not throw. They fall back to the
    /// closing-price icon, which is the same one Dots uses.
    /// </summary>
    private static int Convert(ChartPlotType value)
    {
        return value switch
        {
            ChartPlotType.FilledCandlestick => Resource.Drawable.ic_chart_type_candlesticks,
            ChartPlotType.Dots => Resource.Drawable.ic_chart_type_closing_price,
            ChartPlotType.HollowCandlestick => Resource.Drawable.ic_chart_type_hollow_candlestick,
            ChartPlotType.Line => Resource.Drawable.ic_chart_type_line,
            ChartPlotType.Bars => Resource.Drawable.ic_chart_type_bar,
            _ => Resource.Drawable.ic_chart_type_closing_price
        };
    }

    public static readonly ChartPlotTypeToDrawableIdConverter Instance = new ChartPlotTypeToDrawableIdConverter();
}
