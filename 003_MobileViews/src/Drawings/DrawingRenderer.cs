/*
 * Dispatches each rendering model to the renderer for its kind through a type switch, passing the
 * same rendering arguments to every call. Renderers are injected once and held for the object's
 * lifetime. Each model is drawn as soon as it is reached, so later models paint over earlier ones.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings;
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
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;

namespace Mobile.Views.Drawings;

/// <summary>
/// Draws the drawings of a chart in the order given, each by the renderer of its kind. An arrow
/// line is checked before a plain trend line, as it is one too. A kind without a renderer here is
/// skipped.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IDrawingRenderer))]
public sealed class DrawingRenderer : IDrawingRenderer
{
    /// <summary>
    /// One renderer per drawing kind, each assigned only in the constructor and used by exactly one
    /// case of the switch in Render.
    /// </summary>
    private readonly IArrowLineRenderer _arrowLineRenderer;
    private readonly IBeamRenderer _beamRenderer;
    private readonly IEllipseRenderer _ellipseRenderer;
    private readonly IEquidistantPriceChannelRenderer _equidistantPriceChannelRenderer;
    private readonly IFibonacciArcRenderer _fibonacciArcRenderer;
    private readonly IFibonacciExpansionRenderer _fibonacciExpansionRenderer;
    private readonly IFibonacciFanRenderer _fibonacciFanRenderer;
    private readonly IFibonacciRetracementRenderer _fibonacciRetracementRenderer;
    private readonly IFibonacciTimezonesRenderer _fibonacciTimezonesRenderer;
    private readonly IHorizontalLineRenderer _horizontalLineRenderer;
    private readonly IPitchforkRenderer _pitchforkRenderer;
    private readonly IRectangleRenderer _rectangleRenderer;
    private readonly IRiskRewardRenderer _riskRewardRenderer;
    private readonly ITextRenderer _textRenderer;
    private readonly ITriangleRenderer _triangleRenderer;
    private readonly IVerticalLineRenderer _verticalLineRenderer;

    /// <summary>
    /// Parameters map one to one onto fields, so adding a drawing kind means adding a parameter, a
    /// field and a case together.
    /// </summary>
    public DrawingRenderer(IArrowLineRenderer arrowLineRenderer,
        IBeamRenderer beamRenderer,
        IEllipseRenderer ellipseRenderer,
        IEquidistantPriceChannelRenderer equidistantPriceChannelRenderer,
        IFibonacciArcRenderer fibonacciArcRenderer,
        IFibonacciExpansionRenderer fibonacciExpansionRenderer,
        IFibonacciFanRenderer fibonacciFanRenderer,
        IFibonacciRetracementRenderer fibonacciRetracementRenderer,
        IFibonacciTimezonesRenderer fibonacciTimezonesRenderer,
        IHorizontalLineRenderer horizontalLineRenderer,
        IPitchforkRenderer pitchforkRenderer,
        IRectangleRenderer rectangleRenderer,
        IRiskRewardRenderer riskRewardRenderer,
        ITextRenderer textRenderer,
        ITriangleRenderer triangleRenderer,
        IVerticalLineRenderer verticalLineRenderer)
    {
        _arrowLineRenderer = arrowLineRenderer;
        _beamRenderer = beamRenderer;
        _ellipseRenderer = ellipseRenderer;
        _equidistantPriceChannelRenderer = equidistantPriceChannelRenderer;
        _fibonacciArcRenderer = fibonacciArcRenderer;
        _fibonacciExpansionRenderer = fibonacciExpansionRenderer;
        _fibonacciFanRenderer = fibonacciFanRenderer;
        _fibonacciRetracementRenderer = fibonacciRetracementRenderer;
        _fibonacciTimezonesRenderer = fibonacciTimezonesRenderer;
        _horizontalLineRenderer = horizontalLineRenderer;
        _pitchforkRenderer = pitchforkRenderer;
        _rectangleRenderer = rectangleRenderer;
        _riskRewardRenderer = riskRewardRenderer;
        _textRenderer = textRenderer;
        _triangleRenderer = triangleRenderer;
        _verticalLineRenderer = verticalLineRenderer;
    }

    public void Render(IEnumerable<IRenderingModel> renderingModels, in DrawingsRendererArgs drawingsRendererArgs)
    {
        // The foreach enumerates renderingModels exactly once, so a lazy sequence is evaluated
        // only once per call.
        foreach (var renderingModel in renderingModels)
        {
            // Type patterns are tested top to bottom and the first match wins, so a model
            // implementing several of these interfaces reaches only one renderer.
            switch (renderingModel)
            {
                // Kept above the beam case: an arrow-line model that also matches
                // IBeamRenderingModel goes to the arrow renderer, whereas below that case it would
                // be drawn as a plain trend line.
                case IArrowLineRenderingModel arrowLine:
                    _arrowLineRenderer.Render(arrowLine, drawingsRendererArgs);
                    break;
                // Beam models are the trend lines drawn by BeamRenderer, which skips them when
                // their bounds are off canvas.
                case IBeamRenderingModel beam:
                    _beamRenderer.Render(beam, drawingsRendererArgs);
                    break;
                // No visibility check happens at this level; BeamRenderer, for one, tests its own
                // bounds before drawing.
                case IEllipseRenderingModel ellipse:
                    _ellipseRenderer.Render(ellipse, drawingsRendererArgs);
                    break;
                // The remaining cases follow the alphabetical order of their interfaces, and their
                // relative order matters only if one model type implements two of them.
                case IEquidistantPriceChannelRenderingModel channel:
                    _equidistantPriceChannelRenderer.Render(channel, drawingsRendererArgs);
                    break;
                // The five Fibonacci kinds each have their own model interface and renderer and
                // share nothing in this switch.
                case IFibonacciArcRenderingModel fibonacciArc:
                    _fibonacciArcRenderer.Render(fibonacciArc, drawingsRendererArgs);
                    break;
                case IFibonacciExpansionRenderingModel fibonacciExpansion:
                    _fibonacciExpansionRenderer.Render(fibonacciExpansion, drawingsRendererArgs);
                    break;
                case IFibonacciFanRenderingModel fibonacciFan:
                    _fibonacciFanRenderer.Render(fibonacciFan, drawingsRendererArgs);
                    break;
                case IFibonacciRetracementRenderingModel fibonacciRetracement:
                    _fibonacciRetracementRenderer.Render(fibonacciRetracement, drawingsRendererArgs);
                    break;
                case IFibonacciTimezonesRenderingModel fibonacciTimezones:
                    _fibonacciTimezonesRenderer.Render(fibonacciTimezones, drawingsRendererArgs);
                    break;
                case IHorizontalLineRenderingModel horizontalLine:
                    _horizontalLineRenderer.Render(horizontalLine, drawingsRendererArgs);
                    break;
                case IPitchforkRenderingModel pitchfork:
                    _pitchforkRenderer.Render(pitchfork, drawingsRendererArgs);
                    break;
                case IRectangleRenderingModel rectangle:
                    _rectangleRenderer.Render(rectangle, drawingsRendererArgs);
                    break;
                case IRiskRewardRenderingModel riskReward:
                    _riskRewardRenderer.Render(riskReward, drawingsRendererArgs);
                    break;
                // Text drawings are dispatched as their own kind; a trend line's label is drawn
                // inside BeamRenderer instead, not through this case.
                case ITextRenderingModel text:
                    _textRenderer.Render(text, drawingsRendererArgs);
                    break;
                // Each case passes the model already narrowed to its interface, so renderers need
                // no cast of their own.
                case ITriangleRenderingModel triangle:
                    _triangleRenderer.Render(triangle, drawingsRendererArgs);
                    break;
                // There is no default branch, so a model matching none of these cases produces no
                // output and no error.
                case IVerticalLineRenderingModel verticalLine:
                    _verticalLineRenderer.Render(verticalLine, drawingsRendererArgs);
                    break;
            }
        }
    }
}
