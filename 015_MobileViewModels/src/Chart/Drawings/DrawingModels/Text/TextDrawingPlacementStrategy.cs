/*
 * Drives the placement of a new text drawing as a two-step gesture. The prototype starts as a
 * zero-size box at the screen centre with its centre dot selected, and moves in PlacePointA drag
 * that dot. Placing the point selects the C corner and switches to PlacePointB, where moves drag C
 * instead. Placing again clears the selection and reaches Finished, which IsDrawingFinished
 * reports. Pixel positions are computed by one service and written back to the model's shapes by
 * another.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

[Export(typeof(ITextDrawingPlacementStrategy))]
public class TextDrawingPlacementStrategy : DrawingPlacementStrategyBase<IUIThreadText, ITextRenderingModel>, ITextDrawingPlacementStrategy
{
    private readonly IGetPixelCoordinatesForTextService _getPixelCoordinatesForTextService;
    private readonly ISetPixelCoordinatesForTextShapesService _setPixelCoordinatesForTextShapesService;
    private readonly ITextCreateRenderingModelService _textCreateRenderingModelService;

    public TextDrawingPlacementStrategy(
        ITextCreateRenderingModelService textCreateRenderingModelService,
        IGetPixelCoordinatesForTextService getPixelCoordinatesForTextService,
        ISetPixelCoordinatesForTextShapesService setPixelCoordinatesForTextShapesService)
    {
        _textCreateRenderingModelService = textCreateRenderingModelService;
        _getPixelCoordinatesForTextService = getPixelCoordinatesForTextService;
        _setPixelCoordinatesForTextShapesService = setPixelCoordinatesForTextShapesService;
    }

    protected override ITextRenderingModel CreatePrototypeRenderingModel(IUIThreadText drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // A and C both start at the screen centre, so the box has zero width and height until C is
        // dragged. For 1080x1920 bounds both corners are (540, 960).
        var x = screenBounds.Width / 2;
        var y = screenBounds.Height / 2;      
        var coordinates = new PixelCoordinates(x, y);
        var model = _textCreateRenderingModelService.Create(drawing, coordinates, coordinates);

        // Selecting the centre dot matches the ODotShape that MoveCurrentPoint passes to the
        // coordinate service during the first step.
        model.Select(new SelectedText(RectangleSelectedShape.ODot));

        // The model's PlacementState defaults to Finished, so it must be set here for placement to
        // begin.
        model.PlacementState = TwoPointsPlacementState.PlacePointA;

        return model;
    }

    protected override void MoveCurrentPoint(ITextRenderingModel renderingModel, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        // The state decides which shape the move is computed for: the centre dot while placing A,
        // and the C dot while placing B.
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                {
                    var (aPixelCoordinates, cPixelCoordinates) =
                        _getPixelCoordinatesForTextService.CalculatePixelCoordinates(
                            renderingModel,
                            renderingModel.ODotShape,
                            newCenterCoordinates);

                    // When the service cannot produce both corners, control jumps to the Finished
                    // case, which only breaks. The model then keeps its previous position.
                    if (aPixelCoordinates is null || cPixelCoordinates is null)
                        goto case TwoPointsPlacementState.Finished;

                    _setPixelCoordinatesForTextShapesService.SetPixelCoordinatesForPoints(
                        renderingModel,
                        aPixelCoordinates.Value,
                        cPixelCoordinates.Value);
                }

                break;

            case TwoPointsPlacementState.PlacePointB:
                {
                    var (aPixelCoordinates, cPixelCoordinates) =
                        _getPixelCoordinatesForTextService.CalculatePixelCoordinates(
                            renderingModel,
                            renderingModel.CDotShape,
                            newCenterCoordinates);

                    if (aPixelCoordinates is null || cPixelCoordinates is null)
                        goto case TwoPointsPlacementState.Finished;

                    _setPixelCoordinatesForTextShapesService.SetPixelCoordinatesForPoints(
                        renderingModel,
                        aPixelCoordinates.Value,
                        cPixelCoordinates.Value);
                }

                break;

            // Moves after placement has finished change nothing.
            case TwoPointsPlacementState.Finished:
                break;

            // Any state outside the two-point flow throws.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    protected override void PlaceCurrentPoint(ITextRenderingModel renderingModel)
    {
        // Each call advances one step. After A, C becomes the selected shape for the next drag;
        // after B, nothing stays selected; in Finished the call does nothing.
        switch (renderingModel.PlacementState)
        {
            case TwoPointsPlacementState.PlacePointA:
                renderingModel.Select(new SelectedText(RectangleSelectedShape.C));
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

    protected override bool IsDrawingFinished(ITextRenderingModel renderingModel)
    {
        return renderingModel.PlacementState == TwoPointsPlacementState.Finished;
    }
}
