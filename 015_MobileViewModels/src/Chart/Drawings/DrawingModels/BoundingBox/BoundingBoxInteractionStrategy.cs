/*
 * Shared interaction logic for rectangle-like drawings whose rendering model has four corner dots
 * and a fillable frame. Chart points map to pixels when a rendering model is created or the chart
 * transformation changes, and map back from the A and C dot positions in UpdateDrawingPoints.
 * Dragging a dot or the frame changes only the rendering model's corners, through SetCorners.
 * Subclasses supply only the rendering model built from the two corner pixels.
 */
using System.Collections.Generic;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;

/// <summary>
/// The drawing is stored as the price/time points of its opposite corners A and C.
/// </summary>
public abstract class BoundingBoxInteractionStrategy<TRenderingModel, TDrawing> : FillableDrawingInteractionStrategy<TRenderingModel, TDrawing>
    where TRenderingModel : class, IBoundingBoxRenderingModel
    where TDrawing : class, IUIThreadBoundingBoxDrawing
{
    /// <summary>
    /// Used only when duplicating, to place the copy's corners from the original's points.
    /// </summary>
    private readonly IDuplicateTwoPointsRenderingModelService _duplicateTwoPointsRenderingModelService;

    protected BoundingBoxInteractionStrategy(UIThreadDrawingType drawingType, ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(drawingType, lineParametersFactory)
    {
        _duplicateTwoPointsRenderingModelService = duplicateTwoPointsRenderingModelService;
    }

    /// <summary>
    /// A drawing without both points gets a default frame: the middle half of the width and a
    /// quarter of the height, as for a new text note.
    /// </summary>
    public override TRenderingModel CreateRenderingModel(TDrawing drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // Example: bounds 400 wide and 800 high give margins of 100 and 200, so A = (100, 200) and
        // C = (300, 400).
        if (!IsPlaced(drawing.APoint) || !IsPlaced(drawing.CPoint))
        {
            var marginTop = screenBounds.Height / 4;
            var marginHorizontal = screenBounds.Width / 4;
            return CreateRenderingModel(drawing,
                new PixelCoordinates(marginHorizontal, marginTop),
                new PixelCoordinates(screenBounds.Width - marginHorizontal, marginTop * 2));
        }

        return CreateRenderingModel(drawing,
            transformationsProvider.GetPixelCoordinates(drawing.APoint),
            transformationsProvider.GetPixelCoordinates(drawing.CPoint));
    }

    public override TRenderingModel CreateRenderingModelForDuplicatedDrawing(TDrawing newUIThreadDrawing,
        TDrawing originalUIThreadDrawing, Bounds screenBounds,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // The original's A and C points go to the service, which calls back with pixel corners for
        // the new drawing's rendering model.
        return _duplicateTwoPointsRenderingModelService.Duplicate(
            uiThreadTransformationsProvider,
            originalUIThreadDrawing.APoint,
            originalUIThreadDrawing.CPoint,
            (aPixelCoordinates, cPixelCoordinates) => CreateRenderingModel(newUIThreadDrawing, aPixelCoordinates, cPixelCoordinates));
    }

    public override void UpdateDrawingPoints(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        // Only the A and C dots are read back; B and D are derived from them and never stored.
        var aPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.ADotShape.PixelCoordinates);
        var cPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.CDotShape.PixelCoordinates);

        SetPoint(uiThreadDrawing.APoint, aPoint);
        SetPoint(uiThreadDrawing.CPoint, cPoint);
    }

    /// <summary>
    /// A corner moves the two coordinates it owns: B is (A.X, C.Y) and D is (C.X, A.Y). The frame
    /// moves the whole drawing by its own displacement.
    /// </summary>
    public override void MoveShape(TRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        var a = renderingModel.ADotShape.PixelCoordinates;
        var c = renderingModel.CDotShape.PixelCoordinates;

        if (shape == renderingModel.ADotShape)
        {
            renderingModel.SetCorners(newCenterCoordinates, c);
        }
        else if (shape == renderingModel.BDotShape)
        {
            // Example: A = (10, 20), C = (50, 60) and B dragged to (5, 70) give A = (5, 20) and C
            // = (50, 70).
            renderingModel.SetCorners(new PixelCoordinates(newCenterCoordinates.X, a.Y), new PixelCoordinates(c.X, newCenterCoordinates.Y));
        }
        else if (shape == renderingModel.CDotShape)
        {
            renderingModel.SetCorners(a, newCenterCoordinates);
        }
        else if (shape == renderingModel.DDotShape)
        {
            // Example: A = (10, 20), C = (50, 60) and D dragged to (70, 5) give A = (10, 5) and C
            // = (70, 60).
            renderingModel.SetCorners(new PixelCoordinates(a.X, newCenterCoordinates.Y), new PixelCoordinates(newCenterCoordinates.X, c.Y));
        }
        else if (shape == renderingModel.FrameShape)
        {
            // The shift is measured from the frame's current center. Example: a center at (30, 40)
            // dragged to (35, 38) adds (5, -2) to both corners. A shape other than the dots and
            // frame changes nothing.
            var delta = newCenterCoordinates - renderingModel.FrameShape.CenterPixelCoordinates;
            renderingModel.SetCorners(a + delta, c + delta);
        }
    }

    /// <summary>
    /// Keeps the stored points fixed while the chart scrolls or zooms.
    /// </summary>
    public override void HandleTransformationChanges(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // An unplaced drawing keeps its default pixel frame.
        if (!IsPlaced(uiThreadDrawing.APoint) || !IsPlaced(uiThreadDrawing.CPoint))
        {
            return;
        }

        renderingModel.SetCorners(transformationsProvider.GetPixelCoordinates(uiThreadDrawing.APoint),
            transformationsProvider.GetPixelCoordinates(uiThreadDrawing.CPoint));
    }

    /// <summary>
    /// Builds the drawing's rendering model with its corners A and C at the given pixels.
    /// </summary>
    protected abstract TRenderingModel CreateRenderingModel(TDrawing drawing, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);

    /// <summary>
    /// The frame is the fillable shape used by the base class.
    /// </summary>
    protected override IFillableFrameShape GetFrameShape(TRenderingModel renderingModel) => renderingModel.FrameShape;

    /// <summary>
    /// Corner dots in the order A, B, C, D.
    /// </summary>
    protected override IEnumerable<IDotShape> GetDotShapes(TRenderingModel renderingModel) =>
        new[] { renderingModel.ADotShape, renderingModel.BDotShape, renderingModel.CDotShape, renderingModel.DDotShape };
}
