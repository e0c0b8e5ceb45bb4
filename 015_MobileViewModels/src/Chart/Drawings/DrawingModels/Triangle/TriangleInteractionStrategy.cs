/*
 * Drives a triangle drawing: it builds the rendering model, moves corners or the whole frame, and
 * keeps the model aligned when the chart transforms. It also writes pixel corners back as stored
 * points. HandleTransformationChanges converts points to pixels and UpdateDrawingPoints converts
 * pixels back to points. The fillable base reaches the frame and dots through the two overrides at
 * the end.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

/// <summary>
/// The triangle is stored as the price/time points of its three corners.
/// </summary>
[Export(typeof(ITriangleInteractionStrategy))]
public sealed class TriangleInteractionStrategy : FillableDrawingInteractionStrategy<ITriangleRenderingModel, IUIThreadTriangle>, ITriangleInteractionStrategy
{
    /// <summary>
    /// Used in this class only to copy a three-point model when a drawing is duplicated.
    /// </summary>
    private readonly IDuplicateThreePointsRenderingModelService _duplicateThreePointsRenderingModelService;
    /// <summary>
    /// Every model this strategy creates, fresh or duplicated, comes from this factory.
    /// </summary>
    private readonly ITriangleRenderingModelFactory _triangleRenderingModelFactory;

    public TriangleInteractionStrategy(ITriangleRenderingModelFactory triangleRenderingModelFactory,
        ILineParametersFactory lineParametersFactory,
        IDuplicateThreePointsRenderingModelService duplicateThreePointsRenderingModelService)
        : base(UIThreadDrawingType.Triangle, lineParametersFactory)
    {
        _triangleRenderingModelFactory = triangleRenderingModelFactory;
        _duplicateThreePointsRenderingModelService = duplicateThreePointsRenderingModelService;
    }

    /// <summary>
    /// A triangle without all three points gets a default one in the middle of the screen: A at
    /// the bottom left, B at the top centre, C at the bottom right of the middle half.
    /// </summary>
    public override ITriangleRenderingModel CreateRenderingModel(IUIThreadTriangle drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // If any corner fails IsPlaced, the default layout is used, so a partly placed triangle is
        // never built from its stored points here.
        if (!IsPlaced(drawing.PointA) || !IsPlaced(drawing.PointB) || !IsPlaced(drawing.PointC))
        {
            // Example: an 800 by 400 screen gives left 200, right 600, top 100 and bottom 300, so
            // A is (200, 300), B is (400, 100) and C is (600, 300).
            var left = screenBounds.Width / 4;
            var right = screenBounds.Width - left;
            var top = screenBounds.Height / 4;
            var bottom = screenBounds.Height - top;
            return _triangleRenderingModelFactory.Create(drawing,
                new PixelCoordinates(left, bottom),
                new PixelCoordinates(screenBounds.Width / 2, top),
                new PixelCoordinates(right, bottom));
        }

        // All three corners are converted from stored chart points to pixels through the same
        // provider.
        return _triangleRenderingModelFactory.Create(drawing,
            transformationsProvider.GetPixelCoordinates(drawing.PointA),
            transformationsProvider.GetPixelCoordinates(drawing.PointB),
            transformationsProvider.GetPixelCoordinates(drawing.PointC));
    }

    public override ITriangleRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadTriangle newUIThreadDrawing,
        IUIThreadTriangle originalUIThreadDrawing, Bounds screenBounds,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // The service receives the original's three points, and the callback builds the model for
        // the new drawing, so the copy belongs to the new drawing rather than the original.
        return _duplicateThreePointsRenderingModelService.Duplicate(
            uiThreadTransformationsProvider,
            originalUIThreadDrawing.PointA,
            originalUIThreadDrawing.PointB,
            originalUIThreadDrawing.PointC,
            (a, b, c) => (ITriangleRenderingModel)_triangleRenderingModelFactory.Create(newUIThreadDrawing, a, b, c));
    }

    public override void UpdateDrawingPoints(ITriangleRenderingModel renderingModel, IUIThreadTriangle uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        // Converts each dot's pixel position back to a chart point and stores it on the drawing.
        SetPoint(uiThreadDrawing.PointA, uiThreadTransformationsProvider.GetPoint(renderingModel.DotAShape.PixelCoordinates));
        SetPoint(uiThreadDrawing.PointB, uiThreadTransformationsProvider.GetPoint(renderingModel.DotBShape.PixelCoordinates));
        SetPoint(uiThreadDrawing.PointC, uiThreadTransformationsProvider.GetPoint(renderingModel.DotCShape.PixelCoordinates));
    }

    /// <summary>
    /// A dot moves its own corner; the frame moves all three by its own displacement.
    /// </summary>
    public override void MoveShape(ITriangleRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // Corners are read before any change, so the two corners that are not moved keep their
        // current positions.
        var a = renderingModel.DotAShape.PixelCoordinates;
        var b = renderingModel.DotBShape.PixelCoordinates;
        var c = renderingModel.DotCShape.PixelCoordinates;

        // Shapes are compared by reference; a shape that is none of the three dots or the frame
        // leaves the model unchanged.
        if (shape == renderingModel.DotAShape)
        {
            renderingModel.SetPoints(newCenterCoordinates, b, c);
        }
        else if (shape == renderingModel.DotBShape)
        {
            renderingModel.SetPoints(a, newCenterCoordinates, c);
        }
        else if (shape == renderingModel.DotCShape)
        {
            renderingModel.SetPoints(a, b, newCenterCoordinates);
        }
        else if (shape == renderingModel.TriangleFrameShape)
        {
            // Example: a centre at (400, 233) and a new centre at (410, 243) give a delta of (10,
            // 10), so every corner shifts by 10 on both axes and the triangle keeps its shape.
            var delta = newCenterCoordinates - renderingModel.TriangleFrameShape.CenterPixelCoordinates;
            renderingModel.SetPoints(a + delta, b + delta, c + delta);
        }
    }

    /// <summary>
    /// Keeps the stored points fixed while the chart scrolls or zooms.
    /// </summary>
    public override void HandleTransformationChanges(ITriangleRenderingModel renderingModel, IUIThreadTriangle uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // Until all three points are placed, the model keeps the pixel corners it already has,
        // because there is nothing to convert yet.
        if (!IsPlaced(uiThreadDrawing.PointA) || !IsPlaced(uiThreadDrawing.PointB) || !IsPlaced(uiThreadDrawing.PointC))
        {
            return;
        }

        renderingModel.SetPoints(transformationsProvider.GetPixelCoordinates(uiThreadDrawing.PointA),
            transformationsProvider.GetPixelCoordinates(uiThreadDrawing.PointB),
            transformationsProvider.GetPixelCoordinates(uiThreadDrawing.PointC));
    }

    /// <summary>
    /// Hands the shared fillable logic the triangle's frame.
    /// </summary>
    protected override IFillableFrameShape GetFrameShape(ITriangleRenderingModel renderingModel) => renderingModel.TriangleFrameShape;

    /// <summary>
    /// Listed in A, B, C order; the base sees exactly these three dots.
    /// </summary>
    protected override IEnumerable<IDotShape> GetDotShapes(ITriangleRenderingModel renderingModel) =>
        new[] { renderingModel.DotAShape, renderingModel.DotBShape, renderingModel.DotCShape };
}
