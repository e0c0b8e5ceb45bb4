/*
 * Builds and moves the rendering model of an arrow line drawing. The model combines an angle label
 * from the angle service, a line model from the three-point line strategy and an arrow shape. Each
 * point move goes through the beam base class first, and the arrow is then refitted to the
 * resulting line.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

/// <summary>
/// Placement for an arrow line: the beam placement, with the arrow head realigned to the line's end
/// after every move.
/// </summary>
[Export(typeof(IArrowLineDrawingPlacementStrategy))]
public class ArrowLineDrawingPlacementStrategy : BeamDrawingPlacementStrategyBase<IUIThreadArrowLine, IArrowLineRenderingModel>,
    IArrowLineDrawingPlacementStrategy
{
    /// <summary>
    /// Also handed to the base class; here it only builds the angle label of a new model.
    /// </summary>
    private readonly IBeamAngleService _angleService;
    private readonly IArrowCalculationService _arrowCalculationService;
    /// <summary>
    /// The same instance the base class receives, so the line model it builds is the one the base
    /// move later updates.
    /// </summary>
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    public ArrowLineDrawingPlacementStrategy(
        IBeamAngleService angleService, IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
        IArrowCalculationService arrowCalculationService)
        : base(angleService, threePointsLineInteractionStrategy)
    {
        _angleService = angleService;
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
        _arrowCalculationService = arrowCalculationService;
    }

    /// <summary>
    /// Both ends start at the same pixel, so the line and its arrow have zero length until point B
    /// is moved.
    /// </summary>
    protected override IArrowLineRenderingModel CreateRenderingModel(IUIThreadArrowLine drawing,
        PixelCoordinates startPointCoordinates)
    {
        var textShape = _angleService.CreateTextShape(startPointCoordinates, startPointCoordinates, drawing);
        var arrowShape = _arrowCalculationService.CreateShape(drawing, startPointCoordinates, startPointCoordinates);
        var lineModel = _threePointsLineInteractionStrategy.CreateRenderingModel(startPointCoordinates,
            startPointCoordinates);

        // The arrow shape is stored beside the line model so that MoveCurrentPoint can refit one
        // to the other.
        return new ArrowLineRenderingModel(drawing.DrawingId, drawing.DrawingType, textShape, lineModel, arrowShape);
    }

    protected override void MoveCurrentPoint(IArrowLineRenderingModel renderingModel, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        base.MoveCurrentPoint(renderingModel, newCenterCoordinates, uiThreadTransformationsProvider, screenBounds);
        // Runs after the base move, so the arrow is fitted to the line model as that call left it.
        _arrowCalculationService.AdjustShapeToLine(renderingModel.ArrowShape, renderingModel.LineModel);
    }
}
