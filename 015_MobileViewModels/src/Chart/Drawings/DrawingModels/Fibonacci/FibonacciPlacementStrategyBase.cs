/*
 * Places a new Fibonacci drawing on the chart. A prototype model is built first, then each pointer
 * move goes through MoveCurrentPoint and each placing tap through PlaceCurrentPoint, which moves
 * the model's PlacementState on and changes its selection. The placement state lives on the
 * rendering model, not in this strategy. The pivot's geometry is left to the three-points line
 * strategy, while subclasses build the model, wrap the selection and lay out the levels.
 */
using System;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

/// <summary>
/// Two-point placement of the pivot line, as for a beam: PlacePointA moves the whole line, PlacePointB
/// its end, then Finished. The levels follow the pivot on every move.
/// </summary>
public abstract class FibonacciPlacementStrategyBase<TDrawing, TRenderingModel> :
    DrawingPlacementStrategyBase<TDrawing, TRenderingModel>
    where TDrawing : IUIThreadDrawing where TRenderingModel : IFibonacciPivotRenderingModel
{
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    protected FibonacciPlacementStrategyBase(IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy)
    {
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
    }

    protected override TRenderingModel CreatePrototypeRenderingModel(TDrawing drawing,
        Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // The prototype starts at the screen centre with both ends together, so its levels are hidden
        // until point B is moved away.
        var centerCoordinates = new PixelCoordinates(screenBounds.Width / 2f, screenBounds.Height / 2f);
        var pivotLineModel = _threePointsLineInteractionStrategy.CreateRenderingModel(centerCoordinates, centerCoordinates);
        var renderingModel = CreateRenderingModel(drawing, pivotLineModel, screenBounds, transformationsProvider,
            chartSymbolWrapper);

        // The line is selected during the PlacePointA phase, the phase in which moves drag the
        // whole line.
        renderingModel.Select(CreateSelectedShape(BeamSelectedShape.Line));
        renderingModel.PlacementState = TwoPointsPlacementState.PlacePointA;
        return renderingModel;
    }

    protected override void MoveCurrentPoint(TRenderingModel renderingModel, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                // Moving the middle marker shifts the whole line, so both ends of the prototype,
                // still together, follow the pointer.
                _threePointsLineInteractionStrategy.MoveShape(renderingModel.PivotLineModel,
                    renderingModel.PivotLineModel.MiddleMarkerShape, newCenterCoordinates);
                break;
            case TwoPointsPlacementState.PlacePointB:
                // Only the end marker moves, so point A stays where it was placed and the pivot
                // grows from zero length.
                _threePointsLineInteractionStrategy.MoveShape(renderingModel.PivotLineModel,
                    renderingModel.PivotLineModel.EndMarkerShape, newCenterCoordinates);
                break;
            // Once placement is finished, moves leave the pivot as it is, but the levels are still
            // adjusted below.
            case TwoPointsPlacementState.Finished:
                break;
            default:
                // An undefined state value throws instead of being ignored.
                throw new ArgumentOutOfRangeException();
        }

        // This runs after every move in any known state, so the levels always match the pivot's
        // current ends.
        AdjustLevels(renderingModel, uiThreadTransformationsProvider, screenBounds);
    }

    protected override void PlaceCurrentPoint(TRenderingModel renderingModel)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                // After A is placed, the end marker is selected, so the next moves drag only point
                // B.
                renderingModel.Select(CreateSelectedShape(BeamSelectedShape.EndMarker));
                renderingModel.PlacementState = TwoPointsPlacementState.PlacePointB;
                break;
            case TwoPointsPlacementState.PlacePointB:
                // Placing B clears the selection and ends placement. Any later tap falls into the
                // Finished case and does nothing.
                renderingModel.Select(SelectedShape.Nothing);
                renderingModel.PlacementState = TwoPointsPlacementState.Finished;
                break;
            case TwoPointsPlacementState.Finished:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    protected override bool IsDrawingFinished(TRenderingModel renderingModel) =>
        renderingModel.PlacementState == TwoPointsPlacementState.Finished;

    /// <summary>
    /// The rendering model around the pivot line, its levels set from the drawing.
    /// </summary>
    protected abstract TRenderingModel CreateRenderingModel(TDrawing drawing, IThreePointsLineModel pivotLineModel,
        Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);

    /// <summary>
    /// Wraps a beam part in the subclass's own selection type, which the model's Select maps back
    /// to a part of the pivot line.
    /// </summary>
    protected abstract SelectedShape CreateSelectedShape(BeamSelectedShape shape);

    protected abstract void AdjustLevels(TRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
}
