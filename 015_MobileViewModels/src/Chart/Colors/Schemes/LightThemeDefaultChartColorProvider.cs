/*
 * Supplies the built-in light-theme color for each chart color parameter as fixed ARGB values.
 * GetColor maps each parameter onto one of a small set of base colors held in readonly fields, and
 * many parameters share one base; for example, every bull wick and border uses the bull outline
 * color. A parameter with no arm throws ArgumentOutOfRangeException, so a new enum member needs an
 * arm here. Unlike the persistence services' GetColor, this one never returns null.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Colors.Schemes;

[Export( typeof( ILightThemeDefaultChartColorProvider ) )]
public sealed class LightThemeDefaultChartColorProvider : ILightThemeDefaultChartColorProvider
{
    /// <summary>
    /// Holds no state beyond the readonly fields, so repeated calls with the same parameter return
    /// equal values.
    /// </summary>
    public Argb GetColor( ChartColorParameter parameter )
    {
        // Later arms reuse base fields instead of adding new ones. Heikin Ashi area charts and
        // line charts use the regular area colors. The area bid fill takes the bear fill and the
        // area ask fill takes the bull fill. Last price and price-scale pulse take the bid price
        // line. Hollow bull bodies take the background, so a hollow bull candle's body matches the
        // chart background.
        return parameter switch
               {
                   ChartColorParameter.Background              => _background,
                   ChartColorParameter.Foreground              => _foreground,
                   ChartColorParameter.Grid                    => _grid,
                   ChartColorParameter.PeriodSeparators        => _periodSeparators,
                   ChartColorParameter.TickVolume              => _tickVolume,
                   ChartColorParameter.BullOutline             => _bullOutline,
                   ChartColorParameter.BullFill                => _bullFill,
                   ChartColorParameter.BearOutline             => _bearOutline,
                   ChartColorParameter.BearFill                => _bearFill,
                   ChartColorParameter.BullOutlineHeikinAshi   => _bullOutlineHeikinAshi,
                   ChartColorParameter.BullFillHeikinAshi      => _bullFillHeikinAshi,
                   ChartColorParameter.BearOutlineHeikinAshi   => _bearOutlineHeikinAshi,
                   ChartColorParameter.BearFillHeikinAshi      => _bearFillHeikinAshi,
                   ChartColorParameter.BidDot                  => _bidDot,
                   ChartColorParameter.AskDot                  => _askDot,
                   ChartColorParameter.BidLine                 => _bidLine,
                   ChartColorParameter.AskLine                 => _askLine,
                   ChartColorParameter.AreaChartLine           => _areaChartLine,
                   ChartColorParameter.AreaChartFill           => _areaChartFill,
                   ChartColorParameter.AskPriceLine            => _askPriceLine,
                   ChartColorParameter.BidPriceLine            => _bidPriceLine,
                   ChartColorParameter.BuyLines                => _buyLines,
                   ChartColorParameter.SellLines               => _sellLines,
                   ChartColorParameter.BearBarChart            => _bearBarChart,
                   ChartColorParameter.BearBarChartHeikinAshi  => _bearBarChartHeikinAshi,
                   ChartColorParameter.BullBarChart            => _bullBarChart,
                   ChartColorParameter.BullBarChartHeikinAshi  => _bullBarChartHeikinAshi,
                   ChartColorParameter.AreaChartLineHeikinAshi => _areaChartLine,
                   ChartColorParameter.AreaChartFillHeikinAshi => _areaChartFill,
                   ChartColorParameter.LineChartLine           => _areaChartLine,
                   ChartColorParameter.LineChartFill           => _areaChartFill,
                   ChartColorParameter.BuyDirection            => _buyLines,
                   ChartColorParameter.SellDirection           => _sellLines,
                   ChartColorParameter.AreaChartBidLine        => _bidLine,
                   ChartColorParameter.AreaChartBidFill        => _bearFill,
                   ChartColorParameter.AreaChartAskLine        => _askLine,
                   ChartColorParameter.AreaChartAskFill        => _bullFill,
                   ChartColorParameter.PriceLineText or ChartColorParameter.CrosshairHorLine
                       or ChartColorParameter.PriceAlertColor => _foreground,
                   ChartColorParameter.LastPriceLine or ChartColorParameter.PriceScalePulse => _bidPriceLine,
                   ChartColorParameter.DotChartHighLine        => _askDot,
                   ChartColorParameter.DotChartLowLine         => _bidDot,
                   ChartColorParameter.LineChartMidLine        => _areaChartLine,
                   ChartColorParameter.PositionLineColor or ChartColorParameter.PendingOrderColor => _buyLines,
                   ChartColorParameter.BullCandleWick or ChartColorParameter.DefaultBullCandleWick
                       or ChartColorParameter.DefaultBullCandleBorder
                       or ChartColorParameter.HollowBullCandleBorder or ChartColorParameter.DefaultHollowBullCandleBorder
                       or ChartColorParameter.HollowBullCandleWick or ChartColorParameter.DefaultHollowBullCandleWick => _bullOutline,
                   ChartColorParameter.DefaultBullCandleBody
                       or ChartColorParameter.LineBullColor or ChartColorParameter.DefaultLineBullColor => _bullFill,
                   ChartColorParameter.BearCandleWick or ChartColorParameter.DefaultBearCandleWick
                       or ChartColorParameter.DefaultBearCandleBorder
                       or ChartColorParameter.HollowBearCandleBorder or ChartColorParameter.DefaultHollowBearCandleBorder
                       or ChartColorParameter.HollowBearCandleWick or ChartColorParameter.DefaultHollowBearCandleWick => _bearOutline,
                   ChartColorParameter.DefaultBearCandleBody
                       or ChartColorParameter.LineBearColor or ChartColorParameter.DefaultLineBearColor
                       or ChartColorParameter.HollowBearCandleBody or ChartColorParameter.DefaultHollowBearCandleBody => _bearFill,
                   ChartColorParameter.HollowBullCandleBody or ChartColorParameter.DefaultHollowBullCandleBody => _background,
                   _ => throw new ArgumentOutOfRangeException( nameof( parameter ), parameter, null )
               };
    }

    /// <summary>
    /// Each value passes alpha 255 first, so every default is fully opaque, followed by red, green
    /// and blue. The area fill (84,180,211) is slightly lighter than the area line (70,174,208),
    /// and both also serve line and Heikin Ashi area charts.
    /// </summary>
    private readonly Argb _areaChartFill          = Argb.From( 255, 84, 180, 211 );
    private readonly Argb _areaChartLine          = Argb.From( 255, 70, 174, 208 );
    /// <summary>
    /// The ask dot, ask line and ask price line use the same green (0,147,69) as the bull fields,
    /// but each has its own field, so changing one leaves the others as they are.
    /// </summary>
    private readonly Argb _askDot                 = Argb.From( 255, 0, 147, 69 );
    private readonly Argb _askLine                = Argb.From( 255, 0, 147, 69 );
    private readonly Argb _askPriceLine           = Argb.From( 255, 0, 147, 69 );
    /// <summary>
    /// White; it is also the body color of hollow bull candles.
    /// </summary>
    private readonly Argb _background             = Argb.From( 255, 255, 255, 255 );
    /// <summary>
    /// Same value as the regular bear fill and outline (240,88,36).
    /// </summary>
    private readonly Argb _bearBarChart           = Argb.From( 255, 240, 88, 36 );
    /// <summary>
    /// The Heikin Ashi bear colors (239,0,24) differ from the regular bear ones (240,88,36).
    /// </summary>
    private readonly Argb _bearBarChartHeikinAshi = Argb.From( 255, 239, 0, 24 );
    private readonly Argb _bearFill               = Argb.From( 255, 240, 88, 36 );
    private readonly Argb _bearFillHeikinAshi     = Argb.From( 255, 239, 0, 24 );
    private readonly Argb _bearOutline            = Argb.From( 255, 240, 88, 36 );
    private readonly Argb _bearOutlineHeikinAshi  = Argb.From( 255, 239, 0, 24 );
    /// <summary>
    /// The bid fields share the bear value, so bid and bear elements match until one field is
    /// changed.
    /// </summary>
    private readonly Argb _bidDot                 = Argb.From( 255, 240, 88, 36 );
    private readonly Argb _bidLine                = Argb.From( 255, 240, 88, 36 );
    private readonly Argb _bidPriceLine           = Argb.From( 255, 240, 88, 36 );
    private readonly Argb _bullBarChart           = Argb.From( 255, 0, 147, 69 );
    /// <summary>
    /// The Heikin Ashi bull colors are blue (73,178,238), not the green of the regular bull fields.
    /// </summary>
    private readonly Argb _bullBarChartHeikinAshi = Argb.From( 255, 73, 178, 238 );
    private readonly Argb _bullFill               = Argb.From( 255, 0, 147, 69 );
    private readonly Argb _bullFillHeikinAshi     = Argb.From( 255, 73, 178, 238 );
    private readonly Argb _bullOutline            = Argb.From( 255, 0, 147, 69 );
    private readonly Argb _bullOutlineHeikinAshi  = Argb.From( 255, 73, 178, 238 );
    /// <summary>
    /// Also used for buy direction, position lines and pending orders.
    /// </summary>
    private readonly Argb _buyLines               = Argb.From( 255, 0, 147, 69 );
    /// <summary>
    /// Black; it also colors price line text, the horizontal crosshair line and price alerts.
    /// </summary>
    private readonly Argb _foreground             = Argb.From( 255, 0, 0, 0 );
    /// <summary>
    /// The grid gray (235) is lighter than the period separators (203).
    /// </summary>
    private readonly Argb _grid                   = Argb.From( 255, 235, 235, 235 );
    private readonly Argb _periodSeparators       = Argb.From( 255, 203, 203, 203 );
    /// <summary>
    /// Also used for sell direction.
    /// </summary>
    private readonly Argb _sellLines              = Argb.From( 255, 240, 88, 36 );
    /// <summary>
    /// Light blue, used only for tick volume.
    /// </summary>
    private readonly Argb _tickVolume             = Argb.From( 255, 187, 225, 239 );
}
