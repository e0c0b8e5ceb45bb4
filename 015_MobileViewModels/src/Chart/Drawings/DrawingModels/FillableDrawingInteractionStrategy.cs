using System.Collections.Generic;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels;

/// <summary>
/// What the strategies of filled drawings (rectangle, ellipse, triangle) share: a frame styled by
/// line and fill, corner dots in the drawing's colour, and the tap test of dots before frame.
/// </summary>
public abstract class FillableDrawingInteractionStrategy<TRenderingModel, TDrawing> : AbstractRenderingModelInteractionStrategy<TRenderingModel, TDrawing>
    where TRenderingModel : class, IRenderingModel
    where TDrawing : class, IUIThreadFillableDrawing
{
    private readonly ILineParametersFactory _lineParametersFactory;
    /// <summary>
    /// Tap tolerance is 20 dp, converted to pixels once per instance.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();

    protected FillableDrawingInteractionStrategy(UIThreadDrawingType drawingType, ILineParametersFactory lineParametersFactory)
        : base(drawingType)
    {
        _lineParametersFactory = lineParametersFactory;
    }

    /// <summary>
    /// Only style and lock state are refreshed here; the position is left as it is.
    /// </summary>
    public override void UpdateRenderingModel(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        var argb = uiThreadDrawing.Argb;
        var frameShape = GetFrameShape(renderingModel);
        frameShape.LineParameters = _lineParametersFactory.CreateFromDrawing(uiThreadDrawing);
        frameShape.FillParameters = new FillParameters(uiThreadDrawing.FillArgb, uiThreadDrawing.FillOpacityPercent);
        foreach (var dotShape in GetDotShapes(renderingModel))
        {
            dotShape.Argb = argb;
        }

        renderingModel.IsLocked = uiThreadDrawing.IsLocked;
    }

    /// <summary>
    /// Taps far outside the drawing return at once; then the corner dots are tested in order, and
    /// the frame only when no dot matches.
    /// </summary>
    public override IShape? GetTappedShape(TRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return null;

        foreach (var dotShape in GetDotShapes(renderingModel))
        {
            if (dotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
                return dotShape;
        }

        var frameShape = GetFrameShape(renderingModel);
        return frameShape.IsTapped(pixelCoordinates) ? frameShape : null;
    }

    protected abstract IFillableFrameShape GetFrameShape(TRenderingModel renderingModel);

    /// <summary>
    /// The corner dots in the order taps test them.
    /// </summary>
    protected abstract IEnumerable<IDotShape> GetDotShapes(TRenderingModel renderingModel);

    protected static bool IsPlaced(IPoint point) => point is { Price: not null, DateTime: not null };

    protected static void SetPoint(IPoint target, IPoint source)
    {
        target.Price = source.Price;
        target.DateTime = source.DateTime;
    }
}
