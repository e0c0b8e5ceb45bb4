/*
 * Maps each chart color parameter to one of a small fixed set of opaque colors. Most parameters
 * share a color: bull, ask, buy, position and order elements use the bull green, while bear, bid,
 * sell and last price elements use the bear orange. Outline and fill pairs return the same value.
 * The colors are fields declared after the method. Field initializers run when the instance is
 * constructed, so they are set before any call to GetColor. Nothing here reads saved user colors,
 * so the result depends only on the parameter.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Colors.Schemes;

/// <summary>
/// Fallback dark-theme palette: the light palette's greens, oranges and blues on a near-black
/// background, with a light foreground and dim grid lines.
/// </summary>
[Export( typeof( IDarkThemeDefaultChartColorProvider ) )]
public sealed class DarkThemeDefaultChartColorProvider : IDarkThemeDefaultChartColorProvider
{
    /// <summary>
    /// Adding a value to ChartColorParameter needs a branch here, as in the light palette.
    /// </summary>
    public Argb GetColor( ChartColorParameter parameter )
    {
        // Several parameters are grouped with "or" patterns so that they share one arm.
        // HollowBullCandleBody returns the background color, which leaves the hollow bull body the
        // same color as the chart behind it. The area bid and ask lines use the full bear and bull
        // colors, while their fills use the darker _bearFill and _bullFill. Any value with no arm
        // throws ArgumentOutOfRangeException rather than returning a default, so an unmapped
        // parameter shows up at the first call.
        return parameter switch
               {
                   ChartColorParameter.Background              => _background,
                   ChartColorParameter.Foreground              => _foreground,
                   ChartColorParameter.Grid                    => _grid,
                   ChartColorParameter.PeriodSeparators        => _periodSeparators,
                   ChartColorParameter.TickVolume              => _tickVolume,
                   ChartColorParameter.BullOutline             => _bull,
                   ChartColorParameter.BullFill                => _bull,
                   ChartColorParameter.BearOutline             => _bear,
                   ChartColorParameter.BearFill                => _bear,
                   ChartColorParameter.BullOutlineHeikinAshi   => _bullHeikinAshi,
                   ChartColorParameter.BullFillHeikinAshi      => _bullHeikinAshi,
                   ChartColorParameter.BearOutlineHeikinAshi   => _bearHeikinAshi,
                   ChartColorParameter.BearFillHeikinAshi      => _bearHeikinAshi,
                   ChartColorParameter.BidDot                  => _bear,
                   ChartColorParameter.AskDot                  => _bull,
                   ChartColorParameter.BidLine                 => _bear,
                   ChartColorParameter.AskLine                 => _bull,
                   ChartColorParameter.AreaChartLine           => _areaChartLine,
                   ChartColorParameter.AreaChartFill           => _areaChartFill,
                   ChartColorParameter.AskPriceLine            => _bull,
                   ChartColorParameter.BidPriceLine            => _bear,
                   ChartColorParameter.BuyLines                => _bull,
                   ChartColorParameter.SellLines               => _bear,
                   ChartColorParameter.BuyDirection            => _bull,
                   ChartColorParameter.SellDirection           => _bear,
                   ChartColorParameter.BearBarChart            => _bear,
                   ChartColorParameter.BearBarChartHeikinAshi  => _bearHeikinAshi,
                   ChartColorParameter.BullBarChart            => _bull,
                   ChartColorParameter.BullBarChartHeikinAshi  => _bullHeikinAshi,
                   ChartColorParameter.AreaChartLineHeikinAshi => _areaChartLine,
                   ChartColorParameter.AreaChartFillHeikinAshi => _areaChartFill,
                   ChartColorParameter.LineChartLine           => _areaChartLine,
                   ChartColorParameter.LineChartFill           => _areaChartFill,
                   ChartColorParameter.AreaChartBidLine        => _bear,
                   ChartColorParameter.AreaChartBidFill        => _bearFill,
                   ChartColorParameter.AreaChartAskLine        => _bull,
                   ChartColorParameter.AreaChartAskFill        => _bullFill,
                   ChartColorParameter.PriceLineText or ChartColorParameter.CrosshairHorLine
                       or ChartColorParameter.PriceAlertColor => _foreground,
                   ChartColorParameter.LastPriceLine or ChartColorParameter.PriceScalePulse => _bear,
                   ChartColorParameter.DotChartHighLine        => _bull,
                   ChartColorParameter.DotChartLowLine         => _bear,
                   ChartColorParameter.LineChartMidLine        => _areaChartLine,
                   ChartColorParameter.PositionLineColor or ChartColorParameter.PendingOrderColor => _bull,
                   ChartColorParameter.BullCandleWick or ChartColorParameter.DefaultBullCandleWick
                       or ChartColorParameter.DefaultBullCandleBody or ChartColorParameter.DefaultBullCandleBorder
                       or ChartColorParameter.LineBullColor or ChartColorParameter.DefaultLineBullColor
                       or ChartColorParameter.HollowBullCandleBorder or ChartColorParameter.DefaultHollowBullCandleBorder
                       or ChartColorParameter.HollowBullCandleWick or ChartColorParameter.DefaultHollowBullCandleWick => _bull,
                   ChartColorParameter.BearCandleWick or ChartColorParameter.DefaultBearCandleWick
                       or ChartColorParameter.DefaultBearCandleBody or ChartColorParameter.DefaultBearCandleBorder
                       or ChartColorParameter.LineBearColor or ChartColorParameter.DefaultLineBearColor
                       or ChartColorParameter.HollowBearCandleBody or ChartColorParameter.DefaultHollowBearCandleBody
                       or ChartColorParameter.HollowBearCandleBorder or ChartColorParameter.DefaultHollowBearCandleBorder
                       or ChartColorParameter.HollowBearCandleWick or ChartColorParameter.DefaultHollowBearCandleWick => _bear,
                   ChartColorParameter.HollowBullCandleBody or ChartColorParameter.DefaultHollowBullCandleBody => _background,
                   _ => throw new ArgumentOutOfRangeException( nameof( parameter ), parameter, null )
               };
    }

    /// <summary>
    /// Fill for area and line charts, including the Heikin Ashi area fill.
    /// </summary>
    private readonly Argb _areaChartFill    = Argb.From( 255, 38, 92, 112 );
    /// <summary>
    /// Line for area and line charts, including the Heikin Ashi variant and the mid line of the
    /// line chart.
    /// </summary>
    private readonly Argb _areaChartLine    = Argb.From( 255, 70, 174, 208 );
    /// <summary>
    /// Background, which is also the body of the hollow bull candle.
    /// </summary>
    private readonly Argb _background       = Argb.From( 255, 24, 24, 24 );
    /// <summary>
    /// Bear color, shared by bid, sell, last price, the price scale pulse, the low dot line and
    /// every bear candle part.
    /// </summary>
    private readonly Argb _bear             = Argb.From( 255, 240, 88, 36 );
    /// <summary>
    /// Used only for the fill of the area chart's bid area.
    /// </summary>
    private readonly Argb _bearFill         = Argb.From( 255, 96, 40, 22 );
    /// <summary>
    /// Used for Heikin Ashi bear outline, fill and bar.
    /// </summary>
    private readonly Argb _bearHeikinAshi   = Argb.From( 255, 239, 0, 24 );
    /// <summary>
    /// Bull color, shared by ask, buy, positions, pending orders, the high dot line and every bull
    /// candle part except the hollow body.
    /// </summary>
    private readonly Argb _bull             = Argb.From( 255, 0, 171, 80 );
    /// <summary>
    /// Used only for the fill of the area chart's ask area.
    /// </summary>
    private readonly Argb _bullFill         = Argb.From( 255, 10, 72, 40 );
    /// <summary>
    /// Used for Heikin Ashi bull outline, fill and bar.
    /// </summary>
    private readonly Argb _bullHeikinAshi   = Argb.From( 255, 73, 178, 238 );
    /// <summary>
    /// Foreground, which is also the color of the price line text, the horizontal crosshair line
    /// and price alerts.
    /// </summary>
    private readonly Argb _foreground       = Argb.From( 255, 255, 255, 255 );
    /// <summary>
    /// Grid lines only.
    /// </summary>
    private readonly Argb _grid             = Argb.From( 255, 48, 48, 48 );
    /// <summary>
    /// Period separators only.
    /// </summary>
    private readonly Argb _periodSeparators = Argb.From( 255, 80, 80, 80 );
    /// <summary>
    /// Tick volume only.
    /// </summary>
    private readonly Argb _tickVolume       = Argb.From( 255, 50, 86, 104 );
}
