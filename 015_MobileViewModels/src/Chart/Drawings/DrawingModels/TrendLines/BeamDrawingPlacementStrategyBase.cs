/*
 * Runs interactive placement for beam-type drawings as a small state machine: PlacePointA, then
 * PlacePointB, then Finished. The prototype is created at the screen centre with the line
 * selected. Each drag moves the marker that belongs to the current state and refreshes the angle
 * label. Each placement confirmation advances the state and changes the selection to match, and
 * IsDrawingFinished reports completion once Finished is reached. Subclasses only supply the
 * initial rendering model.
 */
using System;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public abstract class BeamDrawingPlacementStrategyBase<TDrawing, TRenderingModel> :
    DrawingPlacementStrategyBase<TDrawing, TRenderingModel>
    where TDrawing : IUIThreadBeamBase where TRenderingModel : IBeamRenderingModel
{
    private readonly IBeamAngleService _angleService;
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    protected BeamDrawingPlacementStrategyBase(
        IBeamAngleService angleService, IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy)
    {
        _angleService = angleService;
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
    }

    /// <summary>
    /// The subclass model is created at the centre, e.g. (400, 300) on an 800 by 600 area, and then
    /// put into the first placement state.
    /// </summary>
    protected override TRenderingModel CreatePrototypeRenderingModel(
        TDrawing drawing,
        Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        var centerX = screenBounds.Width / 2f;
        var centerY = screenBounds.Height / 2f;
        var centerCoordinates = new PixelCoordinates(centerX, centerY);

        var renderingModel = CreateRenderingModel(drawing, centerCoordinates);
        // Selecting the whole line matches the first state, where drags move it via the middle
        // marker.
        renderingModel.Select(new SelectedBeam(BeamSelectedShape.LineShape));
        renderingModel.PlacementState = TwoPointsPlacementState.PlacePointA;
        return renderingModel;
    }

    protected override void MoveCurrentPoint(TRenderingModel renderingModel,
        PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        // Undefined enum values throw, so new placement states must be handled here.
        switch (renderingModel.PlacementState)
        {
            // For point A the drag goes through the middle marker rather than a single end.
            case TwoPointsPlacementState.PlacePointA:
                _threePointsLineInteractionStrategy.MoveShape(renderingModel.LineModel,
                    renderingModel.LineModel.MiddleMarkerShape,
                    newCenterCoordinates);
                _angleService.AdjustTextShapeToEndPoint(renderingModel.TextShape, renderingModel.LineModel);
                break;

            // For point B only the end marker moves, setting the line's direction and length.
            case TwoPointsPlacementState.PlacePointB:
                _threePointsLineInteractionStrategy.MoveShape(renderingModel.LineModel,
                    renderingModel.LineModel.EndMarkerShape,
                    newCenterCoordinates);
                _angleService.AdjustTextShapeToEndPoint(renderingModel.TextShape, renderingModel.LineModel);
                break;
            // Once finished, drags leave the geometry untouched and only refresh the label.
            case TwoPointsPlacementState.Finished:
                _angleService.AdjustTextShapeToEndPoint(renderingModel.TextShape, renderingModel.LineModel);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Selection and state change together: after point A the end marker is selected for point B,
    /// and after point B nothing stays selected.
    /// </summary>
    protected override void PlaceCurrentPoint(TRenderingModel renderingModel)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                renderingModel.Select(new SelectedBeam(BeamSelectedShape.EndMarker));
                renderingModel.PlacementState = TwoPointsPlacementState.PlacePointB;
                break;

            case TwoPointsPlacementState.PlacePointB:
                renderingModel.Select(SelectedShape.Nothing);
                renderingModel.PlacementState = TwoPointsPlacementState.Finished;
                break;
            // Confirming again after completion does nothing, so extra calls are harmless.
            case TwoPointsPlacementState.Finished:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    protected override bool IsDrawingFinished(TRenderingModel renderingModel)
    {
        return renderingModel.PlacementState == TwoPointsPlacementState.Finished;
    }

    /// <summary>
    /// Both model points start at startPointCoordinates; implementations must also build the line
    /// model and text shape that the placement steps rely on.
    /// </summary>
    protected abstract TRenderingModel CreateRenderingModel(TDrawing drawing,
        PixelCoordinates startPointCoordinates);
}
