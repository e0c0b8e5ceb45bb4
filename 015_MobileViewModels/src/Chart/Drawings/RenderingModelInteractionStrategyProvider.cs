/*
 * Hands out the interaction strategy that matches a drawing type. One implementation of each of
 * sixteen strategy interfaces arrives through the constructor, which only stores them in readonly
 * fields. GetStrategy then maps a UIThreadDrawingType value to one of those fields. No strategy is
 * created or replaced after construction, so repeated calls for the same drawing type return the
 * same instance. Because the provider is exported as a singleton, that instance is shared by every
 * caller that resolves the provider.
 */
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels;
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
using Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;
using Core.Container;
using StrongInject;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// Exported with InstanceKind.Singleton for the IRenderingModelInteractionStrategyProvider
/// interface, so resolving that interface yields one provider, and with it one set of strategy
/// references, for the container's lifetime.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IRenderingModelInteractionStrategyProvider))]
public sealed class RenderingModelInteractionStrategyProvider : IRenderingModelInteractionStrategyProvider
{
    /// <summary>
    /// One field per strategy interface, sixteen in all; each is assigned once in the constructor
    /// and read only by GetStrategy.
    /// </summary>
    private readonly IArrowLineInteractionStrategy _arrowLineInteractionStrategy;
    private readonly IBeamInteractionStrategy _beamInteractionStrategy;
    private readonly IEllipseInteractionStrategy _ellipseInteractionStrategy;
    private readonly IEquidistantPriceChannelInteractionStrategy _equidistantPriceChannelInteractionStrategy;
    private readonly IFibonacciArcInteractionStrategy _fibonacciArcInteractionStrategy;
    private readonly IFibonacciExpansionInteractionStrategy _fibonacciExpansionInteractionStrategy;
    private readonly IFibonacciFanInteractionStrategy _fibonacciFanInteractionStrategy;
    private readonly IFibonacciRetracementInteractionStrategy _fibonacciRetracementInteractionStrategy;
    private readonly IFibonacciTimezonesInteractionStrategy _fibonacciTimezonesInteractionStrategy;
    private readonly IHorizontalLineInteractionStrategy _horizontalLineInteractionStrategy;
    private readonly IPitchforkInteractionStrategy _pitchforkInteractionStrategy;
    private readonly IRectangleInteractionStrategy _rectangleInteractionStrategy;
    private readonly IRiskRewardInteractionStrategy _riskRewardInteractionStrategy;
    private readonly ITextInteractionStrategy _textInteractionStrategy;
    private readonly ITriangleInteractionStrategy _triangleInteractionStrategy;
    private readonly IVerticalLineInteractionStrategy _verticalLineInteractionStrategy;

    /// <summary>
    /// Parameter order differs from field order, so the assignments below pair them by name. Adding
    /// a drawing type means adding a parameter, a field, an assignment and an arm in GetStrategy,
    /// or the new type falls through to the throwing default.
    /// </summary>
    public RenderingModelInteractionStrategyProvider(
        ITextInteractionStrategy textInteractionStrategy,
        IRectangleInteractionStrategy rectangleInteractionStrategy,
        IEllipseInteractionStrategy ellipseInteractionStrategy,
        IBeamInteractionStrategy beamInteractionStrategy,
        IFibonacciRetracementInteractionStrategy fibonacciRetracementInteractionStrategy,
        IFibonacciExpansionInteractionStrategy fibonacciExpansionInteractionStrategy,
        IEquidistantPriceChannelInteractionStrategy equidistantPriceChannelInteractionStrategy,
        IVerticalLineInteractionStrategy verticalLineInteractionStrategy,
        IHorizontalLineInteractionStrategy horizontalLineInteractionStrategy,
        IArrowLineInteractionStrategy arrowLineInteractionStrategy,
        ITriangleInteractionStrategy triangleInteractionStrategy,
        IPitchforkInteractionStrategy pitchforkInteractionStrategy,
        IFibonacciArcInteractionStrategy fibonacciArcInteractionStrategy,
        IFibonacciTimezonesInteractionStrategy fibonacciTimezonesInteractionStrategy,
        IFibonacciFanInteractionStrategy fibonacciFanInteractionStrategy,
        IRiskRewardInteractionStrategy riskRewardInteractionStrategy)
    {
        // Values are stored as passed with no null check; a null argument is kept and is later
        // returned by GetStrategy for its drawing type.
        _textInteractionStrategy = textInteractionStrategy;
        _rectangleInteractionStrategy = rectangleInteractionStrategy;
        _ellipseInteractionStrategy = ellipseInteractionStrategy;
        _beamInteractionStrategy = beamInteractionStrategy;
        _fibonacciRetracementInteractionStrategy = fibonacciRetracementInteractionStrategy;
        _fibonacciExpansionInteractionStrategy = fibonacciExpansionInteractionStrategy;
        _equidistantPriceChannelInteractionStrategy = equidistantPriceChannelInteractionStrategy;
        _verticalLineInteractionStrategy = verticalLineInteractionStrategy;
        _horizontalLineInteractionStrategy = horizontalLineInteractionStrategy;
        _arrowLineInteractionStrategy = arrowLineInteractionStrategy;
        _triangleInteractionStrategy = triangleInteractionStrategy;
        _pitchforkInteractionStrategy = pitchforkInteractionStrategy;
        _fibonacciArcInteractionStrategy = fibonacciArcInteractionStrategy;
        _fibonacciTimezonesInteractionStrategy = fibonacciTimezonesInteractionStrategy;
        _fibonacciFanInteractionStrategy = fibonacciFanInteractionStrategy;
        _riskRewardInteractionStrategy = riskRewardInteractionStrategy;
    }

    /// <summary>
    /// Maps each listed drawing type to its strategy. TrendLines goes to the beam strategy, while
    /// ArrowLine has a strategy of its own. Any other value, such as an enum member without an arm
    /// or a cast integer, throws ArgumentOutOfRangeException carrying the parameter name and the
    /// value, so this switch has to grow together with the enum.
    /// </summary>
    public IRenderingModelInteractionStrategy GetStrategy(UIThreadDrawingType drawingType) => drawingType switch
    {
        UIThreadDrawingType.TrendLines => _beamInteractionStrategy,
        UIThreadDrawingType.FibonacciRetracement => _fibonacciRetracementInteractionStrategy,
        UIThreadDrawingType.FibonacciExpansion => _fibonacciExpansionInteractionStrategy,
        UIThreadDrawingType.Text => _textInteractionStrategy,
        UIThreadDrawingType.Rectangle => _rectangleInteractionStrategy,
        UIThreadDrawingType.Ellipse => _ellipseInteractionStrategy,
        UIThreadDrawingType.VerticalLine => _verticalLineInteractionStrategy,
        UIThreadDrawingType.EquidistantPriceChannel => _equidistantPriceChannelInteractionStrategy,
        UIThreadDrawingType.HorizontalLine => _horizontalLineInteractionStrategy,
        UIThreadDrawingType.ArrowLine => _arrowLineInteractionStrategy,
        UIThreadDrawingType.Triangle => _triangleInteractionStrategy,
        UIThreadDrawingType.Pitchfork => _pitchforkInteractionStrategy,
        UIThreadDrawingType.FibonacciArc => _fibonacciArcInteractionStrategy,
        UIThreadDrawingType.FibonacciTimezones => _fibonacciTimezonesInteractionStrategy,
        UIThreadDrawingType.FibonacciFan => _fibonacciFanInteractionStrategy,
        UIThreadDrawingType.RiskReward => _riskRewardInteractionStrategy,
        _ => throw new ArgumentOutOfRangeException(nameof(drawingType), drawingType, null),
    };
}
