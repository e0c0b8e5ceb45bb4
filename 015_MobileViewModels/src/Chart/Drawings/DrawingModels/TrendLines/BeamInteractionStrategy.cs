/*
 * Connects a beam drawing, stored as price and time points, to its on-screen rendering model,
 * which is a three-point line plus a text shape. Line geometry, tap tests and dragging are handed
 * to the three-point line strategy. After moves and transformation changes, the angle service
 * re-fits the text shape to the updated line model. Pixel positions come from the drawing's world
 * points through the transformations provider, and UpdateDrawingPoints runs the reverse conversion
 * to write the line ends back into the drawing. BeamRenderingModel holds the parts and tracks
 * which single marker, or the line, is selected.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;
using Point = Mobile.Domain.Drawings.Point;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

[Export]
public sealed class BeamInteractionStrategy : AbstractRenderingModelInteractionStrategy<
    IBeamRenderingModel, IUIThreadBeam>, IBeamInteractionStrategy
{
    /// <summary>
    /// Margin used with TapBounds in GetTappedShape for the first, coarse hit test.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly IBeamAngleService _angleService;
    private readonly IDuplicateTwoPointsRenderingModelService
        _duplicateTwoPointsRenderingModelService;
    private readonly ILineParametersFactory _lineParametersFactory;
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    public BeamInteractionStrategy(
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
        IBeamAngleService angleService,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService
    ) : base(UIThreadDrawingType.Beam)
    {
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
        _angleService = angleService;
        _lineParametersFactory = lineParametersFactory;
        _duplicateTwoPointsRenderingModelService = duplicateTwoPointsRenderingModelService;
    }

    public override IBeamRenderingModel CreateRenderingModel(
        IUIThreadBeam drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper
    )
    {
        // A drawing with a null point, or a point missing its price or time, gets a default
        // placement on screen. Otherwise its stored points are projected to pixels.
        return _threePointsLineInteractionStrategy.IsNewDrawing(drawing.StartPoint, drawing.EndPoint)
            ? CreateDrawingModelForNewDrawing()
            : CreateDrawingModelForDrawing();

        IBeamRenderingModel CreateDrawingModelForNewDrawing()
        {
            // Default placement puts the start at x = W/4, y = H - H/3 and the end at x = W - W/4,
            // y = H/3. Example: 400 by 300 bounds give start (100, 200) and end (300, 100).
            var width = screenBounds.Width / 4;
            var height = screenBounds.Height / 3;
            var bottomY = screenBounds.Height - height;
            var screenCenter = new PixelCoordinates(width, bottomY);
            var movedScreenCenter = new PixelCoordinates(screenBounds.Width - width, height);

            IBeamRenderingModel beamRenderingModel = CreateDrawingModel(drawing, screenCenter, movedScreenCenter);
            return beamRenderingModel;
        }

        IBeamRenderingModel CreateDrawingModelForDrawing()
        {
            // Rebuilds the start and end as Point values from their price and time, then projects
            // each one to pixels.
            IPoint worldDrawingCenter = new Point(drawing.StartPoint.Price, drawing.StartPoint.DateTime);
            IPoint worldDrawingMovedCenter = new Point(drawing.EndPoint.Price, drawing.EndPoint.DateTime);

            PixelCoordinates pixelDrawingCenter = transformationsProvider.GetPixelCoordinates(worldDrawingCenter);
            PixelCoordinates pixelDrawingMovedCenter = transformationsProvider.GetPixelCoordinates(
                worldDrawingMovedCenter);

            IBeamRenderingModel beamRenderingModel = CreateDrawingModel(drawing, pixelDrawingCenter,
                pixelDrawingMovedCenter);
            return beamRenderingModel;
        }
    }

    /// <summary>
    /// The duplicate's geometry comes from the original beam's points. The callback builds the
    /// model around the new beam's id and type from the start and end pixel coordinates it is
    /// given.
    /// </summary>
    public override IBeamRenderingModel CreateRenderingModelForDuplicatedDrawing(
        IUIThreadBeam newUIThreadBeam,
        IUIThreadBeam originalUIThreadBeam,
        Bounds screenBounds,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper
    ) =>
        _duplicateTwoPointsRenderingModelService.Duplicate(
            uiThreadTransformationsProvider,
            originalUIThreadBeam.StartPoint,
            originalUIThreadBeam.EndPoint,
            (startPixelCoordinates, endPixelCoordinates)
                => CreateDrawingModel(newUIThreadBeam, startPixelCoordinates, endPixelCoordinates));

    public override void UpdateRenderingModel(
        IBeamRenderingModel renderingModel, IUIThreadBeam drawing, IUIThreadTransformationsProvider transformationsProvider,
        Bounds screenBounds
    )
    {
        // Refreshes the model from the drawing's properties: first the text shape, then the line
        // parameters and the extend-to-infinity flag, then the lock state. Positions are not
        // touched here.
        _angleService.AdjustTextShape(renderingModel.TextShape, drawing);
        LineParameters lineParameters = _lineParametersFactory.CreateFromDrawing(drawing);
        _threePointsLineInteractionStrategy.UpdateRenderingModel(
            renderingModel.LineModel, drawing.ExtendToInfinity,
            lineParameters);

        renderingModel.IsLocked = drawing.IsLocked;
    }

    public override IShape? GetTappedShape(
        IBeamRenderingModel renderingModel, PixelCoordinates pixelCoordinates
    )
    {
        // Coarse rejection comes first: a tap outside the line's boundary, widened by the margin,
        // returns null before the per-shape checks. Only line parts can be returned, because
        // TapBounds is the line boundary and the text shape is never tested.
        if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return null;

        return _threePointsLineInteractionStrategy.GetTappedShape(renderingModel.LineModel, pixelCoordinates);
    }

    public override void MoveShape(
        IBeamRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds
    )
    {
        // The line has to move first, because the text shape is then re-fitted from the updated
        // line model.
        _threePointsLineInteractionStrategy.MoveShape(renderingModel.LineModel, shape, newCenterCoordinates);
        _angleService.AdjustTextShapeToEndPoint(renderingModel.TextShape, renderingModel.LineModel);
    }

    public override void HandleTransformationChanges(
        IBeamRenderingModel renderingModel, IUIThreadBeam uiThreadBeam,
        IUIThreadTransformationsProvider transformationsProvider,
        Bounds screenBounds
    )
    {
        // Re-projects the stored world points after the transformations change, then re-fits the
        // text to the new line.
        _threePointsLineInteractionStrategy.HandleTransformationChanges(
            renderingModel.LineModel, uiThreadBeam.StartPoint, uiThreadBeam.EndPoint, transformationsProvider);
        _angleService.AdjustTextShapeToEndPoint(renderingModel.TextShape, renderingModel.LineModel);
    }

    public override void UpdateDrawingPoints(
        IBeamRenderingModel renderingModel,
        IUIThreadBeam drawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider
    )
    {
        // Reverses HandleTransformationChanges: the line's current pixel ends are converted back
        // to price and time and written into the drawing. This is how a drag in pixels becomes a
        // stored change.
        IPoint lineModelWorldCenter = uiThreadTransformationsProvider.GetPoint(
            renderingModel.LineModel.LineShape.StartPixelCoordinates);
        IPoint lineModelWorldMovedCenter = uiThreadTransformationsProvider.GetPoint(
            renderingModel.LineModel.LineShape.EndPixelCoordinates);

        // The existing StartPoint and EndPoint objects are updated in place rather than replaced.
        drawing.StartPoint.Price = lineModelWorldCenter.Price;
        drawing.StartPoint.DateTime = lineModelWorldCenter.DateTime;
        drawing.EndPoint.Price = lineModelWorldMovedCenter.Price;
        drawing.EndPoint.DateTime = lineModelWorldMovedCenter.DateTime;
    }

    private IBeamRenderingModel CreateDrawingModel(
        IUIThreadBeam drawing, PixelCoordinates startCoordinates,
        PixelCoordinates endCoordinates
    )
    {
        // The text shape and the line model are built from the same start and end pixels, so they
        // begin aligned.
        ITextShape textShape = _angleService.CreateTextShape(startCoordinates, endCoordinates, drawing);
        IThreePointsLineModel threePointsLineModel =
            _threePointsLineInteractionStrategy.CreateRenderingModel(startCoordinates, endCoordinates);
        var instance = new BeamRenderingModel(drawing.DrawingId, drawing.DrawingType, textShape, threePointsLineModel);
        return instance;
    }
}

/// <summary>
/// Rendering bounds and tap bounds both come from the line shape's boundary. They are read afresh
/// on each access, so they follow line moves without being stored.
/// </summary>
public class BeamRenderingModel(
    string instanceId,
    UIThreadDrawingType drawingType,
    ITextShape textShape,
    IThreePointsLineModel lineModel
)
    : IBeamRenderingModel
{
    public string InstanceId => instanceId;
    public bool IsLocked { get; set; }
    public ITextShape TextShape => textShape;
    public UIThreadDrawingType DrawingType => drawingType;
    public Bounds RenderingBounds => Boundary;
    public Bounds TapBounds => Boundary;
    public IThreePointsLineModel LineModel => lineModel;

    private Bounds Boundary => lineModel.LineShape.Boundary;

    /// <summary>
    /// Defaults to Finished for every model created by this strategy.
    /// </summary>
    public TwoPointsPlacementState PlacementState { get; set; } = TwoPointsPlacementState.Finished;

    public void Select(SelectedShape selectedShape)
    {
        // Clearing first keeps at most one part selected. A selection that is not a SelectedBeam
        // leaves everything cleared, and an unknown BeamSelectedShape value throws after the
        // clear.
        Deselect();
        if (selectedShape is not SelectedBeam selectedBeam)
            return;

        switch (selectedBeam.Value)
        {
            case BeamSelectedShape.StartDot:
                lineModel.StartMarkerShape.IsSelected = true;
                SelectedShape = lineModel.StartMarkerShape;
                break;
            case BeamSelectedShape.MiddleDot:
                lineModel.MiddleMarkerShape.IsSelected = true;
                SelectedShape = lineModel.MiddleMarkerShape;
                break;
            case BeamSelectedShape.EndDot:
                lineModel.EndMarkerShape.IsSelected = true;
                SelectedShape = lineModel.EndMarkerShape;
                break;
            case BeamSelectedShape.LowerLine:
                lineModel.LineShape.IsSelected = true;
                SelectedShape = lineModel.LineShape;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Set only by Select and Deselect, and null while nothing is selected.
    /// </summary>
    public IShape? SelectedShape { get; private set; }

    private void Deselect()
    {
        SelectedShape = null;
        lineModel.LineShape.IsSelected = false;
        lineModel.StartMarkerShape.IsSelected = false;
        lineModel.MiddleMarkerShape.IsSelected = false;
        lineModel.EndMarkerShape.IsSelected = false;
    }
}
