/*
 * Routes a UIThreadDrawingType to the message strategy for that kind of drawing. All sixteen
 * strategies arrive through the constructor and are kept in readonly fields. GetHandler picks one
 * with a switch expression and returns it through the shared IDrawingTypeMessageHandler interface,
 * so callers need not know the concrete drawing type. The class is exported as
 * IMessageHandlerProvider with InstanceKind.SingleInstance. Because its fields never change after
 * construction, one provider returns the same strategy object for a given type on every call.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

[Export(InstanceKind.SingleInstance, typeof(IMessageHandlerProvider))]
public sealed class MessageHandlerProvider : IMessageHandlerProvider
{
    /// <summary>
    /// Takes one parameter per strategy interface. Adding a drawing type means adding a parameter,
    /// a field, an assignment and a switch arm; if the arm is missing, GetHandler throws for the
    /// new type.
    /// </summary>
    public MessageHandlerProvider(ITextMessageStrategy textMessageStrategy,
        IRectangleMessageStrategy rectangleMessageStrategy,
        IEllipseMessageStrategy ellipseMessageStrategy,
        IFibonacciRetracementMessageStrategy fibonacciRetracementMessageStrategy,
        IFibonacciExpansionMessageStrategy fibonacciExpansionMessageStrategy,
        IVerticalLineMessageStrategy verticalLineMessageStrategy,
        IEquidistantPriceChannelMessageStrategy equidistantPriceChannelMessageStrategy,
        IBeamMessageStrategy beamMessageStrategy,
        IHorizontalLineMessageStrategy horizontalLineMessageStrategy,
        IArrowLineMessageStrategy arrowLineMessageStrategy,
        ITriangleMessageStrategy triangleMessageStrategy,
        IPitchforkMessageStrategy pitchforkMessageStrategy,
        IFibonacciArcMessageStrategy fibonacciArcMessageStrategy,
        IFibonacciFanMessageStrategy fibonacciFanMessageStrategy,
        IFibonacciTimezonesMessageStrategy fibonacciTimezonesMessageStrategy,
        IRiskRewardMessageStrategy riskRewardMessageStrategy)
    {
        _textMessageStrategy = textMessageStrategy;
        _rectangleMessageStrategy = rectangleMessageStrategy;
        _ellipseMessageStrategy = ellipseMessageStrategy;
        _fibonacciRetracementMessageStrategy = fibonacciRetracementMessageStrategy;
        _fibonacciExpansionMessageStrategy = fibonacciExpansionMessageStrategy;
        _verticalLineMessageStrategy = verticalLineMessageStrategy;
        _equidistantPriceChannelMessageStrategy = equidistantPriceChannelMessageStrategy;
        _beamMessageStrategy = beamMessageStrategy;
        _horizontalLineMessageStrategy = horizontalLineMessageStrategy;
        _arrowLineMessageStrategy = arrowLineMessageStrategy;
        _triangleMessageStrategy = triangleMessageStrategy;
        _pitchforkMessageStrategy = pitchforkMessageStrategy;
        _fibonacciArcMessageStrategy = fibonacciArcMessageStrategy;
        _fibonacciFanMessageStrategy = fibonacciFanMessageStrategy;
        _fibonacciTimezonesMessageStrategy = fibonacciTimezonesMessageStrategy;
        _riskRewardMessageStrategy = riskRewardMessageStrategy;
    }

    /// <summary>
    /// Each strategy interface must convert to IDrawingTypeMessageHandler for its arm to compile.
    /// For example, UIThreadDrawingType.FibonacciTimeZone returns the object injected as
    /// fibonacciTimezonesMessageStrategy.
    /// </summary>
    public IDrawingTypeMessageHandler GetHandler(UIThreadDrawingType drawingType)
    {
        // Any value without an arm, including an integer cast to the enum, reaches the discard arm
        // and throws ArgumentOutOfRangeException carrying the parameter name and the value.
        return drawingType switch
        {
            UIThreadDrawingType.Beam => _beamMessageStrategy,
            UIThreadDrawingType.FibonacciRetracement => _fibonacciRetracementMessageStrategy,
            UIThreadDrawingType.FibonacciExpansion => _fibonacciExpansionMessageStrategy,
            UIThreadDrawingType.Text => _textMessageStrategy,
            UIThreadDrawingType.Rectangle => _rectangleMessageStrategy,
            UIThreadDrawingType.Ellipse => _ellipseMessageStrategy,
            UIThreadDrawingType.VerticalLine => _verticalLineMessageStrategy,
            UIThreadDrawingType.EquidistantPriceChannel => _equidistantPriceChannelMessageStrategy,
            UIThreadDrawingType.HorizontalLine => _horizontalLineMessageStrategy,
            UIThreadDrawingType.ArrowLine => _arrowLineMessageStrategy,
            UIThreadDrawingType.Triangle => _triangleMessageStrategy,
            UIThreadDrawingType.Pitchfork => _pitchforkMessageStrategy,
            UIThreadDrawingType.FibonacciArc => _fibonacciArcMessageStrategy,
            UIThreadDrawingType.FibonacciTimeZone => _fibonacciTimezonesMessageStrategy,
            UIThreadDrawingType.FibonacciFan => _fibonacciFanMessageStrategy,
            UIThreadDrawingType.RiskReward => _riskRewardMessageStrategy,
            _ => throw new ArgumentOutOfRangeException(nameof(drawingType), drawingType, null)
        };
    }

    /// <summary>
    /// Each field is assigned exactly once, in the constructor, and the field order here does not
    /// need to match the constructor's parameter order.
    /// </summary>
    private readonly IArrowLineMessageStrategy _arrowLineMessageStrategy;
    private readonly IBeamMessageStrategy _beamMessageStrategy;
    private readonly IEllipseMessageStrategy _ellipseMessageStrategy;
    private readonly IEquidistantPriceChannelMessageStrategy _equidistantPriceChannelMessageStrategy;
    private readonly IFibonacciArcMessageStrategy _fibonacciArcMessageStrategy;
    private readonly IFibonacciExpansionMessageStrategy _fibonacciExpansionMessageStrategy;
    private readonly IFibonacciFanMessageStrategy _fibonacciFanMessageStrategy;
    private readonly IFibonacciRetracementMessageStrategy _fibonacciRetracementMessageStrategy;
    private readonly IFibonacciTimezonesMessageStrategy _fibonacciTimezonesMessageStrategy;
    private readonly IHorizontalLineMessageStrategy _horizontalLineMessageStrategy;
    private readonly IPitchforkMessageStrategy _pitchforkMessageStrategy;
    private readonly IRectangleMessageStrategy _rectangleMessageStrategy;
    private readonly IRiskRewardMessageStrategy _riskRewardMessageStrategy;
    private readonly ITextMessageStrategy _textMessageStrategy;
    private readonly ITriangleMessageStrategy _triangleMessageStrategy;
    private readonly IVerticalLineMessageStrategy _verticalLineMessageStrategy;
}
