/*
 * Drives step-by-step placement of a triangle drawing by keeping the placement state on the
 * rendering model it creates. CreatePrototypeRenderingModel stacks all three corners on one point,
 * selects A and starts in PlacePointA. MoveCurrentPoint then moves the current corner to the drag
 * position and shifts every corner not yet placed by the same offset. PlaceCurrentPoint fixes the
 * current corner, moves the selection to the next dot and advances the state A, B, C, Finished.
 * IsDrawingFinished reports true only once that last state is reached.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

/// <summary>
/// Three gestures place A, B and C in turn. Points not placed yet follow the one being dragged, so
/// the prototype never shows a corner left behind at the start position.
/// </summary>
[Export(typeof(ITrianglePlacementStrategy))]
public class TrianglePlacementStrategy : DrawingPlacementStrategyBase<IUIThreadTriangle, TriangleRenderingModel>, ITrianglePlacementStrategy
{
    /// <summary>
    /// Builds the frame and dots of the prototype; it is the only collaborator this strategy holds.
    /// </summary>
    private readonly ITriangleRenderingModelFactory _triangleRenderingModelFactory;

    public TrianglePlacementStrategy(ITriangleRenderingModelFactory triangleRenderingModelFactory)
    {
        _triangleRenderingModelFactory = triangleRenderingModelFactory;
    }

    protected override TriangleRenderingModel CreatePrototypeRenderingModel(IUIThreadTriangle drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // The centre comes from the width and height only, not from Left or Top. For example,
        // bounds of 400 by 800 give (200, 400).
        var center = new PixelCoordinates(screenBounds.Width / 2, screenBounds.Height / 2);
        // All three corners start on the same pixel. Because of this, the first drag in
        // MoveCurrentPoint carries them all together.
        var model = _triangleRenderingModelFactory.Create(drawing, center, center, center);
        // Selecting dot A marks it as the corner the next drag will move.
        model.Select(new SelectedTriangle(TriangleSelectedShape.A));
        model.PlacementState = ThreePointsPlacementState.PlacePointA;
        return model;
    }

    protected override void MoveCurrentPoint(TriangleRenderingModel renderingModel, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        var a = renderingModel.DotAShape.PixelCoordinates;
        var b = renderingModel.DotBShape.PixelCoordinates;
        var c = renderingModel.DotCShape.PixelCoordinates;

        switch (renderingModel.PlacementState)
        {
            case ThreePointsPlacementState.PlacePointA:
            {
                // Example: if a, b and c are all (200, 400) and the drag reaches (230, 450), the
                // delta is (30, 50). All three corners land on (230, 450) and stay stacked.
                var delta = newCenterCoordinates - a;
                renderingModel.SetPoints(newCenterCoordinates, b + delta, c + delta);
                break;
            }

            case ThreePointsPlacementState.PlacePointB:
            {
                // A is already fixed, so only B and the still-unplaced C move. C keeps its offset
                // from B.
                var delta = newCenterCoordinates - b;
                renderingModel.SetPoints(a, newCenterCoordinates, c + delta);
                break;
            }

            case ThreePointsPlacementState.PlacePointC:
                // The last corner has nothing following it, so only C is moved.
                renderingModel.SetPoints(a, b, newCenterCoordinates);
                break;

            case ThreePointsPlacementState.Finished:
                // Drags after placement has finished leave the model untouched.
                break;

            default:
                // Only a value outside the four handled states reaches here.
                throw new ArgumentOutOfRangeException();
        }
    }

    protected override void PlaceCurrentPoint(TriangleRenderingModel renderingModel)
    {
        switch (renderingModel.PlacementState)
        {
            case ThreePointsPlacementState.PlacePointA:
                // Selection and state move together, so the next MoveCurrentPoint moves the dot
                // that is now highlighted.
                renderingModel.Select(new SelectedTriangle(TriangleSelectedShape.B));
                renderingModel.PlacementState = ThreePointsPlacementState.PlacePointB;
                break;

            case ThreePointsPlacementState.PlacePointB:
                renderingModel.Select(new SelectedTriangle(TriangleSelectedShape.C));
                renderingModel.PlacementState = ThreePointsPlacementState.PlacePointC;
                break;

            case ThreePointsPlacementState.PlacePointC:
                // After the third corner no dot stays highlighted, and further Place calls fall
                // into the Finished case and do nothing.
                renderingModel.Select(SelectedShape.Nothing);
                renderingModel.PlacementState = ThreePointsPlacementState.Finished;
                break;

            case ThreePointsPlacementState.Finished:
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    protected override bool IsDrawingFinished(TriangleRenderingModel renderingModel)
    {
        // True only after PlaceCurrentPoint has run for A, B and C.
        return renderingModel.PlacementState == ThreePointsPlacementState.Finished;
    }
}
