using System;
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

/// <summary>
/// Two gestures: the first places the rectangle (A and C move together), the second drags C to
/// size it.
/// </summary>
[Export(typeof(IRectangleDrawingPlacementStrategy))]
public class RectangleDrawingPlacementStrategy : DrawingPlacementStrategyBase<IUIThreadRectangle, RectangleRenderingModel>, IRectangleDrawingPlacementStrategy
{
    private readonly IRectangleRenderingModelFactory _rectangleRenderingModelFactory;

    public RectangleDrawingPlacementStrategy(IRectangleRenderingModelFactory rectangleRenderingModelFactory)
    {
        _rectangleRenderingModelFactory = rectangleRenderingModelFactory;
    }

    /// <summary>
    /// The prototype starts at the screen centre with A and C on the same pixel, A selected.
    /// </summary>
    protected override RectangleRenderingModel CreatePrototypeRenderingModel(IUIThreadRectangle drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        var coordinates = new PixelCoordinates(screenBounds.Width / 2, screenBounds.Height / 2);
        var model = _rectangleRenderingModelFactory.Create(drawing, coordinates, coordinates);
        model.Select(new SelectedRectangle(RectangleSelectedShape.A));
        model.PlacementState = TwoPointsPlacementState.PlacePointA;
        return model;
    }

    protected override void MoveCurrentPoint(RectangleRenderingModel renderingModel, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
            {
                // The whole rectangle follows A, keeping its current size.
                var size = renderingModel.CDotShape.PixelCoordinates - renderingModel.ADotShape.PixelCoordinates;
                renderingModel.SetCorners(newCenterCoordinates, newCenterCoordinates + size);
                break;
            }

            case TwoPointsPlacementState.PlacePointB:
                renderingModel.SetCorners(renderingModel.ADotShape.PixelCoordinates, newCenterCoordinates);
                break;

            case TwoPointsPlacementState.Finished:
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Each tap advances PlacePointA → PlacePointB → Finished; after the first tap C is selected,
    /// the last one clears the selection. Taps after Finished are ignored.
    /// </summary>
    protected override void PlaceCurrentPoint(RectangleRenderingModel renderingModel)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                renderingModel.Select(new SelectedRectangle(RectangleSelectedShape.C));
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

    protected override bool IsDrawingFinished(RectangleRenderingModel renderingModel)
    {
        return renderingModel.PlacementState == TwoPointsPlacementState.Finished;
    }
}
