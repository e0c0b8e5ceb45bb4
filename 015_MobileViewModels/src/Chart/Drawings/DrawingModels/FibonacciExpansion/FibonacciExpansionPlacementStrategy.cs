/*
 * Places a new Fibonacci expansion frame in three steps, driven by the base placement strategy.
 * CreatePrototypeRenderingModel builds a frame with all three points at the screen centre, fills
 * its levels from the drawing, selects A and starts in PlacePointA. Each drag then calls
 * MoveCurrentPoint, which moves points according to the current state and re-adjusts the levels.
 * Each release calls PlaceCurrentPoint, which moves the state on by one step. The model's
 * PlacementState is the only state carried between calls, and IsDrawingFinished reads it.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

/// <summary>
/// Three gestures place A, B and C in turn, as for a triangle: points not placed yet follow the one
/// being dragged. The levels follow the frame on every move.
/// </summary>
[Export(typeof(IFibonacciExpansionPlacementStrategy))]
public class FibonacciExpansionPlacementStrategy :
    DrawingPlacementStrategyBase<IUIThreadFibonacciExpansion, FibonacciExpansionRenderingModel>, IFibonacciExpansionPlacementStrategy
{
    /// <summary>
    /// Used only to build the frame shape, which uses it for its own line hit tests.
    /// </summary>
    private readonly IIsLineTappedService _isLineTappedService;
    /// <summary>
    /// Fills the levels when the model is created and re-adjusts them after every move.
    /// </summary>
    private readonly IFibonacciExpansionLevelsService _levelsService;

    public FibonacciExpansionPlacementStrategy(IFibonacciExpansionLevelsService levelsService, IIsLineTappedService isLineTappedService)
    {
        _levelsService = levelsService;
        _isLineTappedService = isLineTappedService;
    }

    protected override FibonacciExpansionRenderingModel CreatePrototypeRenderingModel(IUIThreadFibonacciExpansion drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // The frame starts at half the screen size, so a 400 x 800 screen puts A, B and C all at
        // (200, 400). The frame has zero size until the user drags it.
        var center = new PixelCoordinates(screenBounds.Width / 2, screenBounds.Height / 2);
        var model = new FibonacciExpansionRenderingModel(drawing.DrawingId,
            new FibonacciExpansionFrameShape(center, center, center, _isLineTappedService), chartSymbolWrapper);
        // The levels are filled from the drawing before the model is returned, so the first move
        // only has to adjust them.
        _levelsService.UpdateRenderingModel(model, drawing, transformationsProvider);
        // The selection and the state are set as a pair. A stays the highlighted dot for as long
        // as the state is PlacePointA.
        model.Select(new SelectedFibonacciExpansion(FibonacciExpansionSelectedShape.A));
        model.PlacementState = ThreePointsPlacementState.PlacePointA;
        return model;
    }

    protected override void MoveCurrentPoint(FibonacciExpansionRenderingModel renderingModel, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        // The cast throws InvalidCastException if the frame is of any other type. The prototype
        // above always creates this type.
        var frame = (FibonacciExpansionFrameShape)renderingModel.FrameShape;
        // All three points are read before the switch, so each case can use the old positions to
        // compute how far to move.
        var a = frame.ADotShape.PixelCoordinates;
        var b = frame.BDotShape.PixelCoordinates;
        var c = frame.CDotShape.PixelCoordinates;

        switch (renderingModel.PlacementState)
        {
            case ThreePointsPlacementState.PlacePointA:
            {
                // Every point moves by the same offset, so the frame keeps its shape. With
                // A=(10,10), B=(40,10) and a touch at (30,50), the offset is (20,40) and B becomes
                // (60,50).
                var delta = newCenterCoordinates - a;
                frame.SetPoints(newCenterCoordinates, b + delta, c + delta);
                break;
            }
            case ThreePointsPlacementState.PlacePointB:
            {
                // A is already fixed, so only C moves along with B, by B's offset.
                var delta = newCenterCoordinates - b;
                frame.SetPoints(a, newCenterCoordinates, c + delta);
                break;
            }
            case ThreePointsPlacementState.PlacePointC:
                // A and B are both fixed at this step, so only C moves.
                frame.SetPoints(a, b, newCenterCoordinates);
                break;
            // Once finished, no points move, but the levels below are still adjusted.
            case ThreePointsPlacementState.Finished:
                break;
            default:
                // Any value outside the four known states throws.
                throw new ArgumentOutOfRangeException();
        }

        // Runs after every case, so the levels always match the frame the user sees.
        _levelsService.AdjustLevels(renderingModel, uiThreadTransformationsProvider);
    }

    protected override void PlaceCurrentPoint(FibonacciExpansionRenderingModel renderingModel)
    {
        // Each placement moves the state one step forward: A, then B, then C, then Finished. The
        // selection moves to the next dot at the same time.
        switch (renderingModel.PlacementState)
        {
            case ThreePointsPlacementState.PlacePointA:
                renderingModel.Select(new SelectedFibonacciExpansion(FibonacciExpansionSelectedShape.B));
                renderingModel.PlacementState = ThreePointsPlacementState.PlacePointB;
                break;
            case ThreePointsPlacementState.PlacePointB:
                renderingModel.Select(new SelectedFibonacciExpansion(FibonacciExpansionSelectedShape.C));
                renderingModel.PlacementState = ThreePointsPlacementState.PlacePointC;
                break;
            case ThreePointsPlacementState.PlacePointC:
                // No dot stays highlighted once the third point is down.
                renderingModel.Select(SelectedShape.Nothing);
                renderingModel.PlacementState = ThreePointsPlacementState.Finished;
                break;
            // Placing again after Finished changes nothing.
            case ThreePointsPlacementState.Finished:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// The base strategy uses this to know when to stop sending placement gestures.
    /// </summary>
    protected override bool IsDrawingFinished(FibonacciExpansionRenderingModel renderingModel) =>
        renderingModel.PlacementState == ThreePointsPlacementState.Finished;
}
