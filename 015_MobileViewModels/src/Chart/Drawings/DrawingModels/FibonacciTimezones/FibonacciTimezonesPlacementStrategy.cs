using System;
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

/// <summary>
/// Two-point placement of the pivot line, as for a beam: PlacePointA moves the whole line, PlacePointB
/// its end, then Finished. The levels follow the pivot on every move.
/// </summary>
[Export(typeof(IFibonacciTimezonesPlacementStrategy))]
public class FibonacciTimezonesPlacementStrategy :
    DrawingPlacementStrategyBase<IUIThreadFibonacciTimezones, FibonacciTimezonesRenderingModel>,
    IFibonacciTimezonesPlacementStrategy
{
    private readonly IFibonacciTimezonesLevelsService _levelsService;
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    public FibonacciTimezonesPlacementStrategy(IFibonacciTimezonesLevelsService levelsService,
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy)
    {
        _levelsService = levelsService;
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
    }

    protected override FibonacciTimezonesRenderingModel CreatePrototypeRenderingModel(IUIThreadFibonacciTimezones drawing,
        Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // The prototype starts at the screen centre with both ends together, so its levels are hidden
        // until point B is moved away.
        var centerCoordinates = new PixelCoordinates(screenBounds.Width / 2f, screenBounds.Height / 2f);
        var pivotLineModel = _threePointsLineInteractionStrategy.CreateRenderingModel(centerCoordinates, centerCoordinates);
        var renderingModel = new FibonacciTimezonesRenderingModel(drawing.DrawingId, pivotLineModel);
        _levelsService.UpdateRenderingModel(renderingModel, drawing, screenBounds);

        // The whole line is selected while point A is being placed.
        renderingModel.Select(new SelectedFibonacciTimezones(BeamSelectedShape.Line));
        renderingModel.PlacementState = TwoPointsPlacementState.PlacePointA;
        return renderingModel;
    }

    protected override void MoveCurrentPoint(FibonacciTimezonesRenderingModel renderingModel, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                _threePointsLineInteractionStrategy.MoveShape(renderingModel.PivotLineModel,
                    renderingModel.PivotLineModel.MiddleMarkerShape, newCenterCoordinates);
                break;
            case TwoPointsPlacementState.PlacePointB:
                _threePointsLineInteractionStrategy.MoveShape(renderingModel.PivotLineModel,
                    renderingModel.PivotLineModel.EndMarkerShape, newCenterCoordinates);
                break;
            case TwoPointsPlacementState.Finished:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        _levelsService.AdjustLevels(renderingModel, screenBounds);
    }

    protected override void PlaceCurrentPoint(FibonacciTimezonesRenderingModel renderingModel)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                // Selecting the end marker makes the next moves drag point B.
                renderingModel.Select(new SelectedFibonacciTimezones(BeamSelectedShape.EndMarker));
                renderingModel.PlacementState = TwoPointsPlacementState.PlacePointB;
                break;
            case TwoPointsPlacementState.PlacePointB:
                renderingModel.Select(SelectedShape.Nothing);
                renderingModel.PlacementState = TwoPointsPlacementState.Finished;
                break;
            case TwoPointsPlacementState.Finished:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    protected override bool IsDrawingFinished(FibonacciTimezonesRenderingModel renderingModel) =>
        renderingModel.PlacementState == TwoPointsPlacementState.Finished;
}
