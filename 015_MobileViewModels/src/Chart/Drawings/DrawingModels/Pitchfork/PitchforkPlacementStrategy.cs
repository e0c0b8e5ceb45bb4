/*
 * Drives the three-step placement of a new pitchfork as overrides of the base placement strategy.
 * The prototype starts with A, B and C all at the screen centre, has its levels built, has A
 * selected and is in state PlacePointA. Each move drags the dot that matches the current state and
 * then repositions the levels. Each placement step moves the state on from A to B to C to Finished
 * and moves the selection with it. The drawing counts as finished only in state Finished, and
 * later calls change nothing.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    [Export(InstanceKind.Singleton, typeof(IPitchforkPlacementStrategy))]
    public class PitchforkPlacementStrategy
        : DrawingPlacementStrategyBase<IUIThreadPitchfork, IPitchforkRenderingModel>,
            IPitchforkPlacementStrategy
    {
        private readonly IGetPixelCoordinatesForPitchforkService _getPixelCoordinatesForPitchforkService;
        private readonly IPitchforkCreateRenderingModelService _pitchforkCreateRenderingModelService;
        private readonly IPitchforkLevelsService _pitchforkLevelsService;
        private readonly ISetPixelCoordinatesForPitchforkShapesService _setPixelCoordinatesForPitchforkShapesService;

        public PitchforkPlacementStrategy(
            IPitchforkLevelsService pitchforkLevelsService,
            IPitchforkCreateRenderingModelService pitchforkCreateRenderingModelService,
            IGetPixelCoordinatesForPitchforkService getPixelCoordinatesForPitchforkService,
            ISetPixelCoordinatesForPitchforkShapesService setPixelCoordinatesForPitchforkShapesService)
        {
            _pitchforkLevelsService = pitchforkLevelsService;
            _pitchforkCreateRenderingModelService = pitchforkCreateRenderingModelService;
            _getPixelCoordinatesForPitchforkService = getPixelCoordinatesForPitchforkService;
            _setPixelCoordinatesForPitchforkShapesService = setPixelCoordinatesForPitchforkShapesService;
        }

        protected override IPitchforkRenderingModel CreatePrototypeRenderingModel(IUIThreadPitchfork drawing,
            Bounds screenBounds,
            IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
        {
            // Example: an 800 by 600 screen puts all three points at (400, 300).
            var x = screenBounds.Width / 2;
            var y = screenBounds.Height / 2;
            var centerCoordinates = new PixelCoordinates(x, y);

            // With all three points on the same pixel, the shape is collapsed until the user drags
            // the points apart.
            var pitchforkRenderingModel =
                _pitchforkCreateRenderingModelService.Create(drawing, centerCoordinates, centerCoordinates,
                    centerCoordinates);

            _pitchforkLevelsService.UpdateRenderingModel(pitchforkRenderingModel, drawing);

            // Selecting A marks the dot that the first drag will move.
            pitchforkRenderingModel.Select(new SelectedPitchfork(PitchforkSelectedShape.A));

            pitchforkRenderingModel.PlacementState = ThreePointsPlacementState.PlacePointA;

            return pitchforkRenderingModel;
        }

        protected override void MoveCurrentPoint(IPitchforkRenderingModel renderingModel,
            PixelCoordinates newCenterCoordinates,
            IUIThreadTransformationsProvider uiThreadTransformationsProvider,
            Bounds screenBounds)
        {
            // The placement state decides which dot is handed to the prototype calculation as the
            // one being dragged.
            switch (renderingModel.PlacementState)
            {
                case ThreePointsPlacementState.PlacePointA:
                    {
                        var (aPixel, bPixel, cPixel) =
                            _getPixelCoordinatesForPitchforkService.CalculatePixelCoordinatesForPrototype(
                                renderingModel, renderingModel.ADotShape,
                                newCenterCoordinates);

                        // When the service returns null for any point, the dots are left
                        // unchanged, but the levels are still adjusted after the switch.
                        if (aPixel.HasValue && bPixel.HasValue && cPixel.HasValue)
                        {
                            _setPixelCoordinatesForPitchforkShapesService.SetPixelCoordinatesForPoints(renderingModel,
                                aPixel.Value, bPixel.Value, cPixel.Value);
                        }
                    }

                    break;

                case ThreePointsPlacementState.PlacePointB:
                    {
                        var (aPixel, bPixel, cPixel) =
                            _getPixelCoordinatesForPitchforkService.CalculatePixelCoordinatesForPrototype(
                                renderingModel, renderingModel.BDotShape,
                                newCenterCoordinates);

                        if (aPixel.HasValue && bPixel.HasValue && cPixel.HasValue)
                        {
                            _setPixelCoordinatesForPitchforkShapesService.SetPixelCoordinatesForPoints(renderingModel,
                                aPixel.Value, bPixel.Value, cPixel.Value);
                        }
                    }

                    break;

                case ThreePointsPlacementState.PlacePointC:
                    {
                        var (aPixel, bPixel, cPixel) =
                            _getPixelCoordinatesForPitchforkService.CalculatePixelCoordinatesForPrototype(
                                renderingModel, renderingModel.CDotShape,
                                newCenterCoordinates);

                        if (aPixel.HasValue && bPixel.HasValue && cPixel.HasValue)
                        {
                            _setPixelCoordinatesForPitchforkShapesService.SetPixelCoordinatesForPoints(renderingModel,
                                aPixel.Value, bPixel.Value, cPixel.Value);
                        }
                    }

                    break;

                // Once placement is finished, moves leave the dots alone, although the levels are
                // still recalculated below.
                case ThreePointsPlacementState.Finished:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Runs for every handled state, so the level rays follow the new C, D and frame
            // direction.
            _pitchforkLevelsService.AdjustLevels(renderingModel);
        }

        /// <summary>
        /// Placing moves no pixels. It fixes the current dot where it is and selects the next one.
        /// </summary>
        protected override void PlaceCurrentPoint(IPitchforkRenderingModel renderingModel)
        {
            switch (renderingModel.PlacementState)
            {
                case ThreePointsPlacementState.PlacePointA:
                    renderingModel.Select(new SelectedPitchfork(PitchforkSelectedShape.B));
                    renderingModel.PlacementState = ThreePointsPlacementState.PlacePointB;
                    break;

                case ThreePointsPlacementState.PlacePointB:
                    renderingModel.Select(new SelectedPitchfork(PitchforkSelectedShape.C));
                    renderingModel.PlacementState = ThreePointsPlacementState.PlacePointC;
                    break;

                case ThreePointsPlacementState.PlacePointC:
                    // After C is placed nothing stays selected, and a further call in Finished
                    // does nothing.
                    renderingModel.Select(SelectedShape.Nothing);
                    renderingModel.PlacementState = ThreePointsPlacementState.Finished;
                    break;

                case ThreePointsPlacementState.Finished:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override bool IsDrawingFinished(IPitchforkRenderingModel renderingModel)
        {
            return renderingModel.PlacementState == ThreePointsPlacementState.Finished;
        }
    }
}
