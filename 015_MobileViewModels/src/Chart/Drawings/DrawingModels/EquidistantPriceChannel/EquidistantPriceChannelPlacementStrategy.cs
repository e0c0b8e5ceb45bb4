/*
 * Places a new channel in three steps. The prototype starts at the screen's center with zero width
 * and PlacementState set to PlacePointA. Each state routes drags to one marker through the shared
 * move-shape service. Placing the current point selects the next marker and advances the state: A,
 * then B, then C, then Finished. Once Finished, moves and placements do nothing, and
 * IsDrawingFinished reports true.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

[Export(typeof(IEquidistantPriceChannelPlacementStrategy))]
public class EquidistantPriceChannelPlacementStrategy : DrawingPlacementStrategyBase<IUIThreadEquidistantPriceChannel, IEquidistantPriceChannelRenderingModel>,
                                                        IEquidistantPriceChannelPlacementStrategy
{
    private readonly IEquidistantPriceChannelCreateRenderingModelService _equidistantPriceChannelCreateRenderingModelService;
    private readonly IEquidistantPriceChannelMoveShapeService _equidistantPriceChannelMoveShapeService;

    public EquidistantPriceChannelPlacementStrategy(IEquidistantPriceChannelMoveShapeService equidistantPriceChannelMoveShapeService,
                                                    IEquidistantPriceChannelCreateRenderingModelService equidistantPriceChannelCreateRenderingModelService)
    {
        _equidistantPriceChannelMoveShapeService = equidistantPriceChannelMoveShapeService;
        _equidistantPriceChannelCreateRenderingModelService = equidistantPriceChannelCreateRenderingModelService;
    }

    /// <summary>
    /// The main line's start and end and the additional line all begin at one pixel, the center of
    /// the screen bounds, with distance 0. Example: 400 by 800 bounds put every point at (200,
    /// 400).
    /// </summary>
    protected override IEquidistantPriceChannelRenderingModel CreatePrototypeRenderingModel(IUIThreadEquidistantPriceChannel drawing,
                                                                                            Bounds screenBounds,
                                                                                            IUIThreadTransformationsProvider transformationsProvider,
                                                                                            IChartSymbolWrapper chartSymbolWrapper)
    {
        var centerX = screenBounds.Width / 2d;
        var centerY = screenBounds.Height / 2d;

        var pixelCoordinates = new PixelCoordinates(centerX, centerY);

        var renderingModel = _equidistantPriceChannelCreateRenderingModelService.CreateRenderingModel(drawing, pixelCoordinates, pixelCoordinates, 0d);

        // The middle marker is selected first, because step A drags the whole collapsed channel to
        // the spot where the user wants it.
        renderingModel.Select(new SelectedEquidistantPriceChannel(EquidistantPriceChannelSelectedShape.MainLineMiddleMarker));

        renderingModel.PlacementState = ThreePointsPlacementState.PlacePointA;

        return renderingModel;
    }

    /// <summary>
    /// Each state maps to a marker whose drag has the right effect in the move service. A
    /// translates the whole drawing, B moves both lines' ends together, and C shifts only the
    /// additional line, which sets the width.
    /// </summary>
    protected override void MoveCurrentPoint(IEquidistantPriceChannelRenderingModel renderingModel,
                                             PixelCoordinates newCenterCoordinates,
                                             IUIThreadTransformationsProvider uiThreadTransformationsProvider,
                                             Bounds screenBounds)
    {
        switch (renderingModel.PlacementState)
        {
            case ThreePointsPlacementState.PlacePointA:
                _equidistantPriceChannelMoveShapeService.MoveShape(renderingModel, renderingModel.MainThreePointsLineModel.MiddleMarkerShape, newCenterCoordinates);
                break;
            case ThreePointsPlacementState.PlacePointB:
                _equidistantPriceChannelMoveShapeService.MoveShape(renderingModel, renderingModel.MainThreePointsLineModel.EndMarkerShape, newCenterCoordinates);
                break;
            case ThreePointsPlacementState.PlacePointC:
                _equidistantPriceChannelMoveShapeService.MoveShape(renderingModel, renderingModel.AdditionalLineModel.MiddleMarkerShape, newCenterCoordinates);
                break;
            case ThreePointsPlacementState.Finished:
                break;
            default:
                // Thrown for a PlacementState value not listed above; Finished is deliberately a
                // no-op.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Confirms the current point and moves the selection to the marker the next step will drag.
    /// After C, selection is cleared with SelectedShape.Nothing, which leaves every shape
    /// deselected.
    /// </summary>
    protected override void PlaceCurrentPoint(IEquidistantPriceChannelRenderingModel renderingModel)
    {
        switch (renderingModel.PlacementState)
        {
            case ThreePointsPlacementState.PlacePointA:
                renderingModel.Select(new SelectedEquidistantPriceChannel(EquidistantPriceChannelSelectedShape.MainLineEndMarker));

                renderingModel.PlacementState = ThreePointsPlacementState.PlacePointB;

                break;
            case ThreePointsPlacementState.PlacePointB:
                renderingModel.Select(new SelectedEquidistantPriceChannel(EquidistantPriceChannelSelectedShape.AdditionalLineMiddleMarker));

                renderingModel.PlacementState = ThreePointsPlacementState.PlacePointC;

                break;
            case ThreePointsPlacementState.PlacePointC:
                renderingModel.Select(SelectedShape.Nothing);

                renderingModel.PlacementState = ThreePointsPlacementState.Finished;

                break;
            case ThreePointsPlacementState.Finished:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    protected override bool IsDrawingFinished(IEquidistantPriceChannelRenderingModel renderingModel)
    {
        return renderingModel.PlacementState == ThreePointsPlacementState.Finished;
    }
}
