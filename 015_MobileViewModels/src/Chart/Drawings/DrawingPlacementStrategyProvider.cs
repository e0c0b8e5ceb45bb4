/*
 * Maps each UI drawing type to the placement strategy that handles it. The container injects all
 * sixteen strategies once, and they are kept in read-only fields. GetStrategy only selects among
 * those fields, so repeated calls on one provider return the same instances. Supporting a new
 * drawing type needs a constructor parameter, a field, an assignment and a switch arm. A type
 * without an arm reaches the default case and throws.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;
using System;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// Exported under IDrawingPlacementStrategyProvider, so the container builds this class and
/// resolves all sixteen strategy dependencies for it.
/// </summary>
[Export(typeof(IDrawingPlacementStrategyProvider))]
public sealed class DrawingPlacementStrategyProvider : IDrawingPlacementStrategyProvider
{
    private readonly IArrowLineDrawingPlacementStrategy _arrowLineDrawingPlacementStrategy;
    private readonly IBeamDrawingPlacementStrategy _beamDrawingPlacementStrategy;
    private readonly IEllipseDrawingPlacementStrategy _ellipseDrawingPlacementStrategy;
    private readonly IEquidistantPriceChannelPlacementStrategy _equidistantPriceChannelPlacementStrategy;
    private readonly IFibonacciArcPlacementStrategy _fibonacciArcPlacementStrategy;
    private readonly IFibonacciExpansionPlacementStrategy _fibonacciExpansionPlacementStrategy;
    private readonly IFibonacciFanPlacementStrategy _fibonacciFanPlacementStrategy;
    private readonly IRiskRewardPlacementStrategy _riskRewardPlacementStrategy;
    private readonly IFibonacciRetracementPlacementStrategy _fibonacciRetracementPlacementStrategy;
    private readonly IFibonacciTimezonesPlacementStrategy _fibonacciTimezonesPlacementStrategy;
    private readonly IHorizontalLinePlacementStrategy _horizontalLinePlacementStrategy;
    private readonly IPitchforkPlacementStrategy _pitchforkPlacementStrategy;
    private readonly IRectangleDrawingPlacementStrategy _rectangleDrawingPlacementStrategy;
    private readonly ITextDrawingPlacementStrategy _textDrawingPlacementStrategy;
    private readonly ITrianglePlacementStrategy _trianglePlacementStrategy;
    private readonly IVerticalLinePlacementStrategy _verticalLinePlacementStrategy;

    /// <summary>
    /// Each parameter has its own interface type, so each assignment below can only compile against
    /// its matching field. The parameter order differs from the field list and from the switch,
    /// with no effect.
    /// </summary>
    public DrawingPlacementStrategyProvider(
        ITrianglePlacementStrategy trianglePlacementStrategy,
        IPitchforkPlacementStrategy pitchforkPlacementStrategy,
        IBeamDrawingPlacementStrategy beamDrawingPlacementStrategy,
        IVerticalLinePlacementStrategy verticalLinePlacementStrategy,
        IHorizontalLinePlacementStrategy horizontalLinePlacementStrategy,
        IArrowLineDrawingPlacementStrategy arrowLineDrawingPlacementStrategy,
        ITextDrawingPlacementStrategy textDrawingPlacementStrategy,
        IRectangleDrawingPlacementStrategy rectangleDrawingPlacementStrategy,
        IEllipseDrawingPlacementStrategy ellipseDrawingPlacementStrategy,
        IFibonacciRetracementPlacementStrategy fibonacciRetracementPlacementStrategy,
        IFibonacciExpansionPlacementStrategy fibonacciExpansionPlacementStrategy,
        IEquidistantPriceChannelPlacementStrategy equidistantPriceChannelPlacementStrategy,
        IFibonacciArcPlacementStrategy fibonacciArcPlacementStrategy,
        IFibonacciTimezonesPlacementStrategy fibonacciTimezonesPlacementStrategy,
        IFibonacciFanPlacementStrategy fibonacciFanPlacementStrategy,
        IRiskRewardPlacementStrategy riskRewardPlacementStrategy)
    {
        _trianglePlacementStrategy = trianglePlacementStrategy;
        _pitchforkPlacementStrategy = pitchforkPlacementStrategy;
        _beamDrawingPlacementStrategy = beamDrawingPlacementStrategy;
        _verticalLinePlacementStrategy = verticalLinePlacementStrategy;
        _horizontalLinePlacementStrategy = horizontalLinePlacementStrategy;
        _arrowLineDrawingPlacementStrategy = arrowLineDrawingPlacementStrategy;
        _textDrawingPlacementStrategy = textDrawingPlacementStrategy;
        _ellipseDrawingPlacementStrategy = ellipseDrawingPlacementStrategy;
        _rectangleDrawingPlacementStrategy = rectangleDrawingPlacementStrategy;
        _fibonacciRetracementPlacementStrategy = fibonacciRetracementPlacementStrategy;
        _fibonacciExpansionPlacementStrategy = fibonacciExpansionPlacementStrategy;
        _equidistantPriceChannelPlacementStrategy = equidistantPriceChannelPlacementStrategy;
        _fibonacciArcPlacementStrategy = fibonacciArcPlacementStrategy;
        _fibonacciTimezonesPlacementStrategy = fibonacciTimezonesPlacementStrategy;
        _fibonacciFanPlacementStrategy = fibonacciFanPlacementStrategy;
        _riskRewardPlacementStrategy = riskRewardPlacementStrategy;
    }

    /// <summary>
    /// Returns one of the stored instances rather than creating a new one, so any state a strategy
    /// keeps is shared by every caller that asks for that drawing type.
    /// </summary>
    public IDrawingPlacementStrategy GetStrategy(UIThreadDrawingType drawingType)
    {
        // Each arm maps exactly one enum value; for example, UIThreadDrawingType.Ellipse yields
        // _ellipseDrawingPlacementStrategy. A value with no arm, such as one cast from an
        // undefined number, falls to the discard arm and throws ArgumentOutOfRangeException
        // carrying that value.
        return drawingType switch
        {
            UIThreadDrawingType.Beam => _beamDrawingPlacementStrategy,
            UIThreadDrawingType.Triangle => _trianglePlacementStrategy,
            UIThreadDrawingType.Pitchfork => _pitchforkPlacementStrategy,
            UIThreadDrawingType.VerticalLine => _verticalLinePlacementStrategy,
            UIThreadDrawingType.ArrowLine => _arrowLineDrawingPlacementStrategy,
            UIThreadDrawingType.Text => _textDrawingPlacementStrategy,
            UIThreadDrawingType.Rectangle => _rectangleDrawingPlacementStrategy,
            UIThreadDrawingType.Ellipse => _ellipseDrawingPlacementStrategy,
            UIThreadDrawingType.HorizontalLine => _horizontalLinePlacementStrategy,
            UIThreadDrawingType.FibonacciRetracement => _fibonacciRetracementPlacementStrategy,
            UIThreadDrawingType.FibonacciExpansion => _fibonacciExpansionPlacementStrategy,
            UIThreadDrawingType.EquidistantPriceChannel => _equidistantPriceChannelPlacementStrategy,
            UIThreadDrawingType.FibonacciArc => _fibonacciArcPlacementStrategy,
            UIThreadDrawingType.FibonacciTimezones => _fibonacciTimezonesPlacementStrategy,
            UIThreadDrawingType.FibonacciFan => _fibonacciFanPlacementStrategy,
            UIThreadDrawingType.RiskReward => _riskRewardPlacementStrategy,
            _ => throw new ArgumentOutOfRangeException(nameof(drawingType), drawingType, null)
        };
    }
}
