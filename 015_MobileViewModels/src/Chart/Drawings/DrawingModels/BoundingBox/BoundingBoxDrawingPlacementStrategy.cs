using System;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;

/// <summary>
/// Two gestures: the first places the drawing (A and C move together), the second drags C to
/// size it.
/// </summary>
public abstract class BoundingBoxDrawingPlacementStrategy<TDrawing, TRenderingModel> : DrawingPlacementStrategyBase<TDrawing, TRenderingModel>
    where TDrawing : IUIThreadBoundingBoxDrawing
    where TRenderingModel : BoundingBoxRenderingModel
{
    /// <summary>
    /// The prototype starts at the screen centre with A and C on the same pixel, A selected.
    /// </summary>
    protected override TRenderingModel CreatePrototypeRenderingModel(TDrawing drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        var coordinates = new PixelCoordinates(screenBounds.Width / 2, screenBounds.Height / 2);
        var model = CreateRenderingModel(drawing, coordinates, coordinates);
        model.SelectCorner(RectangleSelectedShape.A);
        model.PlacementState = TwoPointsPlacementState.PlacePointA;
        return model;
    }

    protected override void MoveCurrentPoint(TRenderingModel renderingModel, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
            {
                // The whole drawing follows A, keeping its current size.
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
    protected override void PlaceCurrentPoint(TRenderingModel renderingModel)
    {
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                renderingModel.SelectCorner(RectangleSelectedShape.C);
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

    protected override bool IsDrawingFinished(TRenderingModel renderingModel)
    {
        return renderingModel.PlacementState == TwoPointsPlacementState.Finished;
    }

    /// <summary>
    /// Builds the drawing's rendering model with its corners A and C at the given pixels.
    /// </summary>
    protected abstract TRenderingModel CreateRenderingModel(TDrawing drawing, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
