/*
 * Manages a straight line with three draggable markers, at its start, its end and its midpoint,
 * all in pixel space. CreateRenderingModel builds the four shapes from two points. MoveShape and
 * HandleTransformationChanges rewrite them together, so the markers stay on the line's ends and
 * the middle marker stays at their midpoint. GetTappedShape decides which part a tap hits, and
 * UpdateRenderingModel only carries styling from LineParameters onto the shapes.
 * ThreePointsLineModel simply holds the four shapes.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

[Export]
public class ThreePointsLineInteractionStrategy(IIsLineTappedService isLineTappedService)
    : IThreePointsLineInteractionStrategy
{
    /// <summary>
    /// Markers and line use the same 20-unit margin, passed through ToPixels, in their hit tests.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly double _maxLinesTapDistanceInPixels = 20d.ToPixels();

    public void UpdateRenderingModel(
        IThreePointsLineModel renderingModel, bool extendToInfinity,
        LineParameters lineParameters
    )
    {
        renderingModel.LineShape.ExtendInfinitelyToRight = extendToInfinity;
        renderingModel.LineShape.LineParameters = lineParameters;
        // All three markers take the line's colour, so a colour change in LineParameters recolours
        // them together.
        var colorRgb = lineParameters.Argb;
        // We always fill the markers, including the middle marker.
        renderingModel.StartMarkerShape.Argb = colorRgb;
        renderingModel.EndMarkerShape.Argb = colorRgb;
        renderingModel.MiddleMarkerShape.Argb = colorRgb;
    }

    public IShape? GetTappedShape(IThreePointsLineModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        return GetTappedShape(renderingModel, pixelCoordinates, includeLineShape: true);
    }

    public IShape? GetTappedShapeOnlyDots(IThreePointsLineModel renderingModel, PixelCoordinates pixelCoordinates) =>
        GetTappedShape(renderingModel, pixelCoordinates, includeLineShape: false);

    private IShape? GetTappedShape(
        IThreePointsLineModel renderingModel, PixelCoordinates pixelCoordinates,
        bool includeLineShape
    )
    {
        // Markers are tested in the order start, end, middle, and all of them before the line.
        // Where hit areas overlap, as on a very short line, the start marker wins and any dot wins
        // over the line.
        if (renderingModel.StartMarkerShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.StartMarkerShape;

        if (renderingModel.EndMarkerShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.EndMarkerShape;

        if (renderingModel.MiddleMarkerShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.MiddleMarkerShape;

        if (includeLineShape)
        {
            // The boundary test is a cheap filter, and IsTapped must also accept the tap with the
            // same margin.
            if (renderingModel.LineShape.Boundary.Contains(pixelCoordinates, _maxLinesTapDistanceInPixels)
                && renderingModel.LineShape.IsTapped(pixelCoordinates, _maxLinesTapDistanceInPixels))
            {
                return renderingModel.LineShape;
            }
        }

        return null;
    }

    /// <summary>
    /// A drawing counts as new when either point is null or lacks its price or time.
    /// BeamInteractionStrategy uses this to choose a default placement.
    /// </summary>
    public bool IsNewDrawing(IPoint startPoint, IPoint endPoint) => 
        startPoint == null 
        || endPoint == null 
        || !startPoint.DateTime.HasValue 
        || !startPoint.Price.HasValue
        || !endPoint.DateTime.HasValue
        || !endPoint.Price.HasValue;

    public void MoveShape(
        IThreePointsLineModel renderingModel, IShape shape,
        PixelCoordinates newCenterCoordinates
    )
    {
        // Dragging the line or the middle marker translates the whole line by the offset from the
        // line's centre to the new position. The markers are reset from the moved ends so they
        // stay on them. A shape that is none of the four leaves the model unchanged.
        if (shape == renderingModel.LineShape || shape == renderingModel.MiddleMarkerShape)
        {
            PixelDelta movingDelta = newCenterCoordinates - renderingModel.LineShape.CenterPixelCoordinates;
            PixelCoordinates newDotPixelCoordinates = renderingModel.LineShape.StartPixelCoordinates + movingDelta;
            PixelCoordinates newMovedDotPixelCoordinates = renderingModel.LineShape.EndPixelCoordinates + movingDelta;
            PixelCoordinates newMiddleDotPixelCoordinates =
                (newDotPixelCoordinates + newMovedDotPixelCoordinates) / 2;
            // Line.
            renderingModel.LineShape.StartPixelCoordinates = newDotPixelCoordinates;
            renderingModel.LineShape.EndPixelCoordinates = newMovedDotPixelCoordinates;
            // Dots.
            renderingModel.StartMarkerShape.PixelCoordinates = newDotPixelCoordinates;
            renderingModel.EndMarkerShape.PixelCoordinates = newMovedDotPixelCoordinates;
            renderingModel.MiddleMarkerShape.PixelCoordinates = newMiddleDotPixelCoordinates;
        }
        else if (shape == renderingModel.StartMarkerShape)
        {
            // Dragging one end moves that end and its marker and recomputes the middle marker,
            // while the other end stays put. Example: dragging the start to (20,40) with the end
            // at (100,0) puts the middle marker at (60,20).
            PixelCoordinates newMiddleDotPixelCoordinates 
                = (newCenterCoordinates + renderingModel.LineShape.EndPixelCoordinates) / 2;
            // Line.
            renderingModel.LineShape.StartPixelCoordinates = newCenterCoordinates;
            // BeamDot.
            renderingModel.StartMarkerShape.PixelCoordinates = newCenterCoordinates;
            renderingModel.MiddleMarkerShape.PixelCoordinates = newMiddleDotPixelCoordinates;
        }
        else if (shape == renderingModel.EndMarkerShape)
        {
            // Mirrors the start case, keeping the start fixed.
            PixelCoordinates newMiddleDotPixelCoordinates 
                = (renderingModel.LineShape.StartPixelCoordinates + newCenterCoordinates) / 2;
            // Line.
            renderingModel.LineShape.EndPixelCoordinates = newCenterCoordinates;
            // BeamDot.
            renderingModel.EndMarkerShape.PixelCoordinates = newCenterCoordinates;
            renderingModel.MiddleMarkerShape.PixelCoordinates = newMiddleDotPixelCoordinates;
        }
    }

    public void HandleTransformationChanges(
        IThreePointsLineModel renderingModel, IPoint startPoint, IPoint endPoint,
        IUIThreadTransformationsProvider transformationsProvider
    )
    {
        // Rebuilds every position from the world points, replacing any pixel positions left from
        // earlier drags, and recomputes the middle marker as the midpoint.
        PixelCoordinates startPixelCoordinates = transformationsProvider.GetPixelCoordinates(startPoint);
        PixelCoordinates endPixelCoordinates = transformationsProvider.GetPixelCoordinates(endPoint);

        renderingModel.LineShape.StartPixelCoordinates = startPixelCoordinates;
        renderingModel.LineShape.EndPixelCoordinates = endPixelCoordinates;

        renderingModel.StartMarkerShape.PixelCoordinates = startPixelCoordinates;
        renderingModel.EndMarkerShape.PixelCoordinates = endPixelCoordinates;
        renderingModel.MiddleMarkerShape.PixelCoordinates = (startPixelCoordinates + endPixelCoordinates) / 2;
    }

    public IThreePointsLineModel CreateRenderingModel(PixelCoordinates startCoordinates,
        PixelCoordinates endCoordinates)
    {
        // All four shapes start from the same two points, with the middle marker at their
        // midpoint, and each one allows movement both vertically and horizontally.
        var lineShape = new LineShape(
            startCoordinates,
            endCoordinates,
            isLineTappedService,
            ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);
        var startMarkerShape = new DotShape(
            startCoordinates,
            ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);
        var endMarkerShape = new DotShape(
            endCoordinates,
            ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);
        var middleMarkerShape = new DotShape(
            (startCoordinates + endCoordinates) / 2,
            ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);

        var instance = new ThreePointsLineModel(
            lineShape,
            startMarkerShape,
            endMarkerShape,
            middleMarkerShape);
        return instance;
    }
}

/// <summary>
/// The four shape references are fixed for the model's lifetime. Their positions change in place
/// through the shapes' own setters.
/// </summary>
public class ThreePointsLineModel(
    ILineShape lineShape,
    IDotShape startMarkerShape,
    IDotShape endMarkerShape,
    IDotShape middleMarkerShape)
    : IThreePointsLineModel
{
    public ILineShape LineShape { get; } = lineShape;

    public IDotShape StartMarkerShape { get; } = startMarkerShape;

    public IDotShape EndMarkerShape { get; } = endMarkerShape;

    public IDotShape MiddleMarkerShape { get; } = middleMarkerShape;
}
