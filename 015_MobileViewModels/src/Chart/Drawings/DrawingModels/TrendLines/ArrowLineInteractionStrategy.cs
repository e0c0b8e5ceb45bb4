/*
 * Builds and maintains the on-screen model of an arrow line: a two-point line with an angle label
 * and an arrowhead. The line geometry comes from the three-points-line strategy, the label from
 * the beam angle service and the arrowhead from the arrow calculation service. Every operation
 * that changes the line's pixel geometry (moving a shape, changing the chart transformation) first
 * updates the line model, then re-derives the label and arrowhead from it. UpdateDrawingPoints
 * goes the other way, converting the line's final pixel ends back into price and time on the
 * drawing.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

[Export(typeof(IArrowLineInteractionStrategy))]
public sealed class ArrowLineInteractionStrategy : AbstractRenderingModelInteractionStrategy<IArrowLineRenderingModel, IUIThreadArrowLine>, IArrowLineInteractionStrategy,
    IRenderingModelInteractionStrategy
{
    /// <summary>
    /// Shared with the beam drawings; creates and updates the angle text shown next to the line.
    /// </summary>
    private readonly IBeamAngleService _angleService;
    private readonly IArrowCalculationService _arrowCalculationService;
    private readonly IDuplicateTwoPointsRenderingModelService _duplicateTwoPointsRenderingModelService;
    /// <summary>
    /// Tap tolerance in pixels, converted from 20 scale units so it follows screen density.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = ScaleExtensions.ToPixels(20);

    private readonly ILineParametersFactory _lineParametersFactory;
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    public ArrowLineInteractionStrategy(
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy, IBeamAngleService angleService, ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService,
        IArrowCalculationService arrowCalculationService) : base(UIThreadDrawingType.UiThreadArrowLine)
    {
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
        _angleService = angleService;
        _lineParametersFactory = lineParametersFactory;
        _duplicateTwoPointsRenderingModelService = duplicateTwoPointsRenderingModelService;
        _arrowCalculationService = arrowCalculationService;
    }

    /// <summary>
    /// Returns a model placed at default screen positions for a drawing whose points are not set
    /// yet, otherwise at the pixel positions of its stored price and time points.
    /// </summary>
    public override IArrowLineRenderingModel CreateRenderingModel(
        IUIThreadArrowLine drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // A new drawing has no meaningful chart points, so it is laid out as a diagonal relative
        // to the visible area.
        if (_threePointsLineInteractionStrategy.IsNewDrawing(drawing.StartPoint, drawing.EndPoint))
        {
            // For an 800 by 600 area: x is 200, y is 200 and y1 is 400, so the start is (200, 400)
            // and the end is (600, 200).
            var x = screenBounds.Width / 4;
            var y = screenBounds.Height / 3;
            var y1 = screenBounds.Height - y;
            var start = new PixelCoordinates(x, y1);
            var end = new PixelCoordinates(screenBounds.Width - x, y);

            return CreateDrawingModel(drawing, start, end);
        }

        // Point takes price first and time second; the chart transformation maps these to pixels.
        var startPoint = new Point(drawing.StartPoint.Price, drawing.StartPoint.DateTime);
        var endPoint = new Point(drawing.EndPoint.Price, drawing.EndPoint.DateTime);

        var startPointCoordinates = transformationsProvider.GetPixelCoordinates(startPoint);
        var endPointCoordinates = transformationsProvider.GetPixelCoordinates(endPoint);

        return CreateDrawingModel(drawing, startPointCoordinates, endPointCoordinates);
    }

    /// <summary>
    /// Pixel positions come from the original drawing's points, but the model is built for the new
    /// drawing, so the copy keeps the new drawing's id.
    /// </summary>
    public override IArrowLineRenderingModel CreateRenderingModelForDuplicatedDrawing(
        IUIThreadArrowLine newUIThreadArrowLine, IUIThreadArrowLine originalUIThreadArrowLine,
        Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        return _duplicateTwoPointsRenderingModelService.Duplicate(
            uiThreadTransformationsProvider,
            originalUIThreadArrowLine.StartPoint, originalUIThreadArrowLine.EndPoint,
            (startPixelCoordinates, endPixelCoordinates) =>
                CreateDrawingModel(newUIThreadArrowLine, startPixelCoordinates, endPixelCoordinates));
    }

    /// <summary>
    /// Applies drawing properties (angle visibility, colour, arrow settings, line parameters, lock)
    /// without touching geometry.
    /// </summary>
    public override void UpdateRenderingModel(
        IArrowLineRenderingModel renderingModel, IUIThreadArrowLine drawing, IUIThreadTransformationsProvider transformationsProvider,
        Bounds screenBounds)
    {
        _angleService.AdjustTextShape(renderingModel.TextShape, drawing);
        _arrowCalculationService.AdjustShape(renderingModel.ArrowShape, drawing);
        var lineParameters = _lineParametersFactory.CreateFromDrawing(drawing);
        // The extend-to-infinity flag and the line parameters are forwarded together so the line
        // model shows the drawing's current style.
        _threePointsLineInteractionStrategy.UpdateRenderingModel(renderingModel.LineModel, drawing.ExtendToInfinity, lineParameters);
        renderingModel.IsLocked = drawing.IsLocked;
    }

    /// <summary>
    /// A quick bounds check with the 20-unit tolerance rejects taps far from the drawing before the
    /// line model does the precise hit test; only line model shapes can be returned.
    /// </summary>
    public override IShape? GetTappedShape(IArrowLineRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
        {
            return null;
        }

        return _threePointsLineInteractionStrategy.GetTappedShape(renderingModel.LineModel, pixelCoordinates);
    }

    /// <summary>
    /// The line moves first, because the label and arrowhead are recomputed from its new positions;
    /// reversing the order would leave them one step behind.
    /// </summary>
    public override void MoveShape(
        IArrowLineRenderingModel renderingModel, IShape shape,
        PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.MoveShape(renderingModel.LineModel, shape, newCenterCoordinates);
        _angleService.AdjustTextShapeToEndPoint(renderingModel.TextShape, renderingModel.LineModel);
        _arrowCalculationService.AdjustShapeToLine(renderingModel.ArrowShape, renderingModel.LineModel);
    }

    /// <summary>
    /// Re-projects the stored chart points after a pan or zoom, then re-anchors the label and
    /// arrowhead to the moved line.
    /// </summary>
    public override void HandleTransformationChanges(
        IArrowLineRenderingModel renderingModel, IUIThreadArrowLine uiThreadArrowLine,
        IUIThreadTransformationsProvider transformationsProvider,
        Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.HandleTransformationChanges(
            renderingModel.LineModel, uiThreadArrowLine.StartPoint, uiThreadArrowLine.EndPoint,
            transformationsProvider);
        _angleService.AdjustTextShapeToEndPoint(renderingModel.TextShape, renderingModel.LineModel);
        _arrowCalculationService.AdjustShapeToLine(renderingModel.ArrowShape, renderingModel.LineModel);
    }

    /// <summary>
    /// Writes back to the drawing; call after the line model holds its final pixel positions, since
    /// those are what get converted.
    /// </summary>
    public override void UpdateDrawingPoints(
        IArrowLineRenderingModel renderingModel, IUIThreadArrowLine drawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        // Uses the line shape's ends, not the marker shapes, as the source of truth for the
        // points.
        var startPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.LineModel.LineShape.StartPixelCoordinates);
        var endPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.LineModel.LineShape.EndPixelCoordinates);

        drawing.StartPoint.Price = startPoint.Price;
        drawing.StartPoint.DateTime = startPoint.DateTime;
        drawing.EndPoint.Price = endPoint.Price;
        drawing.EndPoint.DateTime = endPoint.DateTime;
    }

    /// <summary>
    /// All three parts are built from the same start and end coordinates so they line up from the
    /// first frame.
    /// </summary>
    private IArrowLineRenderingModel CreateDrawingModel(
        IUIThreadArrowLine drawing, PixelCoordinates startCoordinates,
        PixelCoordinates endCoordinates)
    {
        var textShape = _angleService.CreateTextShape(startCoordinates, endCoordinates, drawing);
        var arrowShape = _arrowCalculationService.CreateShape(drawing, startCoordinates, endCoordinates);
        var lineModel = _threePointsLineInteractionStrategy.CreateRenderingModel(startCoordinates, endCoordinates);

        // The rendering model takes the drawing's id and type, linking it to the drawing it shows.
        var arrowLine = new ArrowLineRenderingModel(
            drawing.DrawingId, drawing.DrawingType, textShape, lineModel, arrowShape);
        return arrowLine;
    }
}
