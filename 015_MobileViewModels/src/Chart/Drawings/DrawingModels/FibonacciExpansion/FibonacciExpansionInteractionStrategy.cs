/*
 * Connects an expansion drawing's three chart points to its rendering model. Creation converts A,
 * B and C to pixels, builds the frame and lets the levels service fill the levels. Duplication
 * lets the duplicate service choose the new pixel points. Drags change only the frame's pixel
 * positions and then adjust the levels, and the drawing keeps its old points until
 * UpdateDrawingPoints writes them back as price and time. Transformation changes go the other way,
 * from the drawing's points to pixels.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

/// <summary>
/// Expansion behaviour: the A–B–C frame is shown at the drawing's points, a dot drags its point and
/// the frame the whole drawing, and the levels service places the levels again after every change.
/// </summary>
[Export(typeof(IFibonacciExpansionInteractionStrategy))]
public sealed class FibonacciExpansionInteractionStrategy : AbstractRenderingModelInteractionStrategy<
    FibonacciExpansionRenderingModel, IUIThreadFibonacciExpansion>, IFibonacciExpansionInteractionStrategy
{
    /// <summary>
    /// Tap margin around the whole frame and each dot. It uses the same 20 by ToPixels as the
    /// frame's segment margin.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly IDuplicateThreePointsRenderingModelService _duplicateThreePointsRenderingModelService;
    private readonly IIsLineTappedService _isLineTappedService;
    private readonly IFibonacciExpansionLevelsService _levelsService;
    private readonly ILineParametersFactory _lineParametersFactory;

    public FibonacciExpansionInteractionStrategy(IFibonacciExpansionLevelsService levelsService,
        ILineParametersFactory lineParametersFactory,
        IIsLineTappedService isLineTappedService,
        IDuplicateThreePointsRenderingModelService duplicateThreePointsRenderingModelService)
        : base(UIThreadDrawingType.FibonacciExpansion)
    {
        _levelsService = levelsService;
        _lineParametersFactory = lineParametersFactory;
        _isLineTappedService = isLineTappedService;
        _duplicateThreePointsRenderingModelService = duplicateThreePointsRenderingModelService;
    }

    /// <summary>
    /// Each chart point becomes a pixel position through the current transformations before the
    /// model is built. Screen bounds are not used.
    /// </summary>
    public override FibonacciExpansionRenderingModel CreateRenderingModel(IUIThreadFibonacciExpansion drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper) =>
        CreateDrawingModel(drawing, transformationsProvider.GetPixelCoordinates(drawing.APoint),
            transformationsProvider.GetPixelCoordinates(drawing.BPoint), transformationsProvider.GetPixelCoordinates(drawing.CPoint),
            transformationsProvider, chartSymbolWrapper);

    /// <summary>
    /// The duplicate service decides where the new points land, starting from the original
    /// drawing's points. The model is then built for the new drawing from those pixels.
    /// </summary>
    public override FibonacciExpansionRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadFibonacciExpansion newUIThreadDrawing,
        IUIThreadFibonacciExpansion originalUIThreadDrawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper) =>
        _duplicateThreePointsRenderingModelService.Duplicate(transformationsProvider,
            originalUIThreadDrawing.APoint, originalUIThreadDrawing.BPoint, originalUIThreadDrawing.CPoint,
            (a, b, c) => CreateDrawingModel(newUIThreadDrawing, a, b, c, transformationsProvider, chartSymbolWrapper));

    /// <summary>
    /// Refreshes the frame's style and its dots' colour, the levels (rebuilt from the drawing's
    /// levels), the shading and the lock.
    /// </summary>
    public override void UpdateRenderingModel(FibonacciExpansionRenderingModel renderingModel, IUIThreadFibonacciExpansion uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        // The line style is set first because frame.Argb reads from it. Reversing the order would
        // colour the dots with the old style.
        var frame = renderingModel.FrameShape;
        frame.LineParameters = _lineParametersFactory.CreateFromDrawing(uiThreadDrawing);
        frame.ADotShape.Argb = frame.Argb;
        frame.BDotShape.Argb = frame.Argb;
        frame.CDotShape.Argb = frame.Argb;
        // Levels are rebuilt from the drawing, while the frame and dot positions are left
        // untouched.
        _levelsService.UpdateRenderingModel(renderingModel, uiThreadDrawing, uiThreadTransformationsProvider);
        renderingModel.OpacityPercent = uiThreadDrawing.OpacityPercent;
        renderingModel.IsLocked = uiThreadDrawing.IsLocked;
    }

    /// <summary>
    /// Turns the frame's current pixels back into price and time and writes them into the drawing's
    /// own point objects, which are changed in place rather than replaced.
    /// </summary>
    public override void UpdateDrawingPoints(FibonacciExpansionRenderingModel renderingModel, IUIThreadFibonacciExpansion uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        SetPoint(uiThreadDrawing.APoint, uiThreadTransformationsProvider.GetPoint(renderingModel.FrameShape.ADotShape.PixelCoordinates));
        SetPoint(uiThreadDrawing.BPoint, uiThreadTransformationsProvider.GetPoint(renderingModel.FrameShape.BDotShape.PixelCoordinates));
        SetPoint(uiThreadDrawing.CPoint, uiThreadTransformationsProvider.GetPoint(renderingModel.FrameShape.CDotShape.PixelCoordinates));

        static void SetPoint(IPoint point, IPoint value)
        {
            point.Price = value.Price;
            point.DateTime = value.DateTime;
        }
    }

    /// <summary>
    /// The frame moves all three points by the drag; a dot moves its own point.
    /// </summary>
    public override void MoveShape(FibonacciExpansionRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // The cast is needed for SetPoints, which only the concrete frame has. CreateDrawingModel
        // always builds that type.
        var frame = (FibonacciExpansionFrameShape)renderingModel.FrameShape;
        // The old positions are read before any change, so the points that do not move are passed
        // back as they were.
        var a = frame.ADotShape.PixelCoordinates;
        var b = frame.BDotShape.PixelCoordinates;
        var c = frame.CDotShape.PixelCoordinates;

        // Shapes are compared by reference. A shape that matches none of the four leaves the
        // points as they are, but the levels are still adjusted.
        if (shape == frame)
        {
            // The centre is the centroid, so shifting every point by the drag delta puts the
            // centroid on the new centre. With A(0,0), B(30,60) and C(60,0) the centre is (30,20),
            // and dragging to (40,25) gives a delta of (10,5) and the points (10,5), (40,65) and
            // (70,5).
            PixelDelta delta = newCenterCoordinates - frame.CenterPixelCoordinates;
            frame.SetPoints(a + delta, b + delta, c + delta);
        }
        else if (shape == frame.ADotShape)
            frame.SetPoints(newCenterCoordinates, b, c);
        else if (shape == frame.BDotShape)
            frame.SetPoints(a, newCenterCoordinates, c);
        else if (shape == frame.CDotShape)
            frame.SetPoints(a, b, newCenterCoordinates);

        // Levels follow the new pixel positions, but the drawing's points are not changed here.
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);
    }

    /// <summary>
    /// Recomputes all three pixel positions from the drawing's chart points and then repositions
    /// the levels. The line style and lock are left alone.
    /// </summary>
    public override void HandleTransformationChanges(FibonacciExpansionRenderingModel renderingModel, IUIThreadFibonacciExpansion uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        ((FibonacciExpansionFrameShape)renderingModel.FrameShape).SetPoints(transformationsProvider.GetPixelCoordinates(uiThreadDrawing.APoint),
            transformationsProvider.GetPixelCoordinates(uiThreadDrawing.BPoint), transformationsProvider.GetPixelCoordinates(uiThreadDrawing.CPoint));
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);
    }

    /// <summary>
    /// Leaves the frame where it is and only repositions the levels.
    /// </summary>
    public override void HandleSymbolChanges(FibonacciExpansionRenderingModel renderingModel, IUIThreadFibonacciExpansion uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);

    /// <summary>
    /// Dots before the frame, A before B before C; the levels cannot be tapped.
    /// </summary>
    public override IShape? GetTappedShape(FibonacciExpansionRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        // The frame boundary, widened by the margin, is a quick reject before the per-dot checks.
        var frame = renderingModel.FrameShape;
        if (!frame.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return null;

        foreach (IDotShape dot in new[] { frame.ADotShape, frame.BDotShape, frame.CDotShape })
        {
            // A tap within the margin of a dot's bounds picks that dot even when it is also near a
            // segment.
            if (dot.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
                return dot;
        }

        // Otherwise the frame counts as tapped only near segment A–B or B–C, using the frame's own
        // segment margin.
        return ((FibonacciExpansionFrameShape)frame).IsTapped(pixelCoordinates) ? frame : null;
    }

    /// <summary>
    /// Shared by creation and duplication. The model gets a new frame at the given pixels, the
    /// line-tap service and the symbol wrapper.
    /// </summary>
    private FibonacciExpansionRenderingModel CreateDrawingModel(IUIThreadFibonacciExpansion drawing, PixelCoordinates a, PixelCoordinates b,
        PixelCoordinates c, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        var renderingModel = new FibonacciExpansionRenderingModel(drawing.DrawingId,
            new FibonacciExpansionFrameShape(a, b, c, _isLineTappedService), chartSymbolWrapper);
        // Levels are filled from the drawing before the model is returned, so the first move or
        // transformation change has levels to adjust.
        _levelsService.UpdateRenderingModel(renderingModel, drawing, transformationsProvider);
        return renderingModel;
    }
}
