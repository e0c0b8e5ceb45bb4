/*
 * Maps each chart colour setting to the icon shown beside it in the chart colour list.
 */
using System;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Domain.Chart;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ChartColorsParameterIconToImageIdConverter : ValueConverter<ChartColorParameter, int>
{
    private ChartColorsParameterIconToImageIdConverter()
    {
    }

    /// <summary>
    /// Each Default variant shares the icon of its non-default counterpart. For example, both
    /// BullCandleBody and DefaultBullCandleBody give ic_chart_bull_candle_body. Line colours reuse
    /// the candle body icons: bull maps to the bull body and bear to the bear body. Hollow candle
    /// bodies use the separate bg body and bg border icons. Hollow borders reuse the ordinary bull
    /// and bear border icons. Hollow wicks use the positive and negative wick icons rather than the
    /// bull and bear wick icons. The five general settings, such as background and volume, each
    /// have their own icon. Any value not listed throws ArgumentOutOfRangeException, so a new
    /// colour setting needs a case here.
    /// </summary>
    protected override int TypedConvert(ChartColorParameter value, object parameter)
    {
        return value switch
        {
            ChartColorParameter.BackgroundColor => Resource.Drawable.ic_chart_background,
            ChartColorParameter.VolumeColor => Resource.Drawable.ic_chart_volume,
            ChartColorParameter.PositionLineColor => Resource.Drawable.ic_chart_position_line,
            ChartColorParameter.PendingOrderColor => Resource.Drawable.ic_chart_pending_order,
            ChartColorParameter.PriceAlertColor => Resource.Drawable.ic_chart_price_alert,

            ChartColorParameter.BullCandleBody => Resource.Drawable.ic_chart_bull_candle_body,
            ChartColorParameter.DefaultBullCandleBody => Resource.Drawable.ic_chart_bull_candle_body,
            ChartColorParameter.BearCandleBody => Resource.Drawable.ic_chart_bear_candle_body,
            ChartColorParameter.DefaultBearCandleBody => Resource.Drawable.ic_chart_bear_candle_body,
            ChartColorParameter.BullCandleBorder => Resource.Drawable.ic_chart_bull_candle_border,
            ChartColorParameter.DefaultBullCandleBorder => Resource.Drawable.ic_chart_bull_candle_border,
            ChartColorParameter.BearCandleBorder => Resource.Drawable.ic_chart_bear_candle_border,
            ChartColorParameter.DefaultBearCandleBorder => Resource.Drawable.ic_chart_bear_candle_border,
            ChartColorParameter.BullCandleWick => Resource.Drawable.ic_chart_bull_candle_wick,
            ChartColorParameter.DefaultBullCandleWick => Resource.Drawable.ic_chart_bull_candle_wick,
            ChartColorParameter.BearCandleWick => Resource.Drawable.ic_chart_bear_candle_wick,
            ChartColorParameter.DefaultBearCandleWick => Resource.Drawable.ic_chart_bear_candle_wick,

            ChartColorParameter.LineBullColor => Resource.Drawable.ic_chart_bull_candle_body,
            ChartColorParameter.DefaultLineBullColor => Resource.Drawable.ic_chart_bull_candle_body,
            ChartColorParameter.LineBearColor => Resource.Drawable.ic_chart_bear_candle_body,
            ChartColorParameter.DefaultLineBearColor => Resource.Drawable.ic_chart_bear_candle_body,
            ChartColorParameter.HollowBullCandleBody => Resource.Drawable.ic_chart_bg_candle_body,
            ChartColorParameter.DefaultHollowBullCandleBody => Resource.Drawable.ic_chart_bg_candle_body,
            ChartColorParameter.HollowBearCandleBody => Resource.Drawable.ic_chart_bg_candle_border,
            ChartColorParameter.DefaultHollowBearCandleBody => Resource.Drawable.ic_chart_bg_candle_border,
            ChartColorParameter.HollowBullCandleBorder => Resource.Drawable.ic_chart_bull_candle_border,
            ChartColorParameter.DefaultHollowBullCandleBorder => Resource.Drawable.ic_chart_bull_candle_border,
            ChartColorParameter.HollowBearCandleBorder => Resource.Drawable.ic_chart_bear_candle_border,
            ChartColorParameter.DefaultHollowBearCandleBorder => Resource.Drawable.ic_chart_bear_candle_border,
            ChartColorParameter.HollowBullCandleWick => Resource.Drawable.ic_chart_positive_wick,
            ChartColorParameter.DefaultHollowBullCandleWick => Resource.Drawable.ic_chart_positive_wick,
            ChartColorParameter.HollowBearCandleWick => Resource.Drawable.ic_chart_negative_wick,
            ChartColorParameter.DefaultHollowBearCandleWick => Resource.Drawable.ic_chart_negative_wick,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    public static readonly ChartColorsParameterIconToImageIdConverter Instance = new ChartColorsParameterIconToImageIdConverter();
}
