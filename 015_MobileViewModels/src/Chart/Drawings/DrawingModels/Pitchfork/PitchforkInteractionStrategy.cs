/*
 * Manages a placed pitchfork's rendering model: building it, copying style from the drawing,
 * hit-testing taps, dragging shapes, following chart pan and zoom, and writing dot positions back
 * into the drawing's points. Whenever the A, B and C pixel positions change, they go through the
 * set-pixel-coordinates service, and the levels service then repositions the level rays, because
 * those rays are computed from the C and D dots and the frame direction. Creation and style
 * updates rebuild the level list from the drawing. Drags and transformation changes only move the
 * existing levels. UpdateDrawingPoints is the reverse of the projection used elsewhere, turning
 * dot pixels back into prices and dates.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    [Export(InstanceKind.Singleton, typeof(IPitchforkInteractionStrategy))]
    public sealed class PitchforkInteractionStrategy
        : AbstractRenderingModelInteractionStrategy<IPitchforkRenderingModel, IUIThreadPitchfork>,
            IPitchforkInteractionStrategy
    {
        private readonly IDuplicateThreePointsRenderingModelService _duplicateThreePointsRenderingModelService;
        private readonly IGetPixelCoordinatesForPitchforkService _getPixelCoordinatesForPitchforkService;
        private readonly ILineParametersFactory _lineParametersFactory;
        private readonly IPitchforkCreateRenderingModelService _pitchforkCreateRenderingModelService;
        private readonly IPitchforkLevelsService _pitchforkLevelsService;
        private readonly ISetPixelCoordinatesForPitchforkShapesService _setPixelCoordinatesForPitchforkShapesService;

        /// <summary>
        /// Tolerance used both for the overall tap bounds and for each dot; the 20 is passed
        /// through the ToPixels extension before it is compared with pixel distances.
        /// </summary>
        private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();

        public PitchforkInteractionStrategy(ILineParametersFactory lineParametersFactory,
            IPitchforkLevelsService pitchforkLevelsService,
            IPitchforkCreateRenderingModelService pitchforkCreateRenderingModelService,
            IGetPixelCoordinatesForPitchforkService getPixelCoordinatesForPitchforkService,
            IDuplicateThreePointsRenderingModelService duplicateThreePointsRenderingModelService,
            ISetPixelCoordinatesForPitchforkShapesService setPixelCoordinatesForPitchforkShapesService)
            : base(UIThreadDrawingType.Pitchfork)
        {
            _lineParametersFactory = lineParametersFactory;
            _pitchforkLevelsService = pitchforkLevelsService;
            _pitchforkCreateRenderingModelService = pitchforkCreateRenderingModelService;
            _getPixelCoordinatesForPitchforkService = getPixelCoordinatesForPitchforkService;
            _duplicateThreePointsRenderingModelService = duplicateThreePointsRenderingModelService;
            _setPixelCoordinatesForPitchforkShapesService = setPixelCoordinatesForPitchforkShapesService;
        }

        /// <summary>
        /// Levels are built only after the model exists, because each level's ray starts are read
        /// from the model's C and D dots.
        /// </summary>
        public override IPitchforkRenderingModel CreateRenderingModel(IUIThreadPitchfork drawing, Bounds screenBounds,
            IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
        {
            var pitchforkRenderingModel =
                _pitchforkCreateRenderingModelService.Create(drawing, screenBounds, transformationsProvider);

            _pitchforkLevelsService.UpdateRenderingModel(pitchforkRenderingModel, drawing);

            return pitchforkRenderingModel;
        }

        public override IPitchforkRenderingModel CreateRenderingModelForDuplicatedDrawing(
            IUIThreadPitchfork newUIThreadPitchfork,
            IUIThreadPitchfork originalUIThreadPitchfork, Bounds screenBounds,
            IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
        {
            // The original drawing's points are handed to the duplicate service along with a
            // callback that builds the model for the new drawing, so the copy's shapes and its
            // levels come from the new drawing.
            var pitchforkRenderingModel = _duplicateThreePointsRenderingModelService
                .Duplicate(uiThreadTransformationsProvider,
                    originalUIThreadPitchfork.PointA,
                    originalUIThreadPitchfork.PointB,
                    originalUIThreadPitchfork.PointC,
                    (aPixelCoordinates, bPixelCoordinates, cPixelCoordinates) =>
                        _pitchforkCreateRenderingModelService.Create(newUIThreadPitchfork, aPixelCoordinates,
                            bPixelCoordinates, cPixelCoordinates)
                );

            _pitchforkLevelsService.UpdateRenderingModel(pitchforkRenderingModel, newUIThreadPitchfork);

            return pitchforkRenderingModel;
        }

        /// <summary>
        /// Copies colour, line style, type, lock and opacity from the drawing, then re-applies the
        /// frame's current A, B and C pixels so the dots are set again without moving.
        /// </summary>
        public override void UpdateRenderingModel(IPitchforkRenderingModel renderingModel,
            IUIThreadPitchfork drawing,
            IUIThreadTransformationsProvider uiThreadTransformationsProvider,
            Bounds screenBounds)
        {
            var drawingColor = drawing.Argb;
            var lineParameters = _lineParametersFactory.CreateFromDrawing(drawing);

            renderingModel.PitchforkFrameShape.LineParameters = lineParameters;
            renderingModel.ADotShape.Argb = drawingColor;
            renderingModel.BDotShape.Argb = drawingColor;
            renderingModel.CDotShape.Argb = drawingColor;
            renderingModel.DDotShape.Argb = drawingColor;
            renderingModel.PitchforkType = drawing.PitchforkType;
            renderingModel.IsLocked = drawing.IsLocked;
            renderingModel.OpacityPercent = drawing.OpacityPercent;

            _setPixelCoordinatesForPitchforkShapesService.SetPixelCoordinatesForPoints(renderingModel, renderingModel.PitchforkFrameShape.APixelCoordinates, renderingModel.PitchforkFrameShape.BPixelCoordinates, renderingModel.PitchforkFrameShape.CPixelCoordinates);

            // Rebuilds the whole level array, so levels added, removed or changed on the drawing
            // show up here.
            _pitchforkLevelsService.UpdateRenderingModel(renderingModel, drawing);
        }

        /// <summary>
        /// Checks run from cheapest to most specific: a tap outside the padded TapBounds returns
        /// null at once. The dots are tested in the order A, B, C, D before the frame, so a tap
        /// near both a dot and the frame picks the dot.
        /// </summary>
        public override IShape GetTappedShape(IPitchforkRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
        {
            if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            {
                return null;
            }

            if (renderingModel.ADotShape.Boundary.Contains(pixelCoordinates,
                    _maxDotsTapDistanceInPixels))
            {
                return renderingModel.ADotShape;
            }

            if (renderingModel.BDotShape.Boundary.Contains(pixelCoordinates,
                    _maxDotsTapDistanceInPixels))
            {
                return renderingModel.BDotShape;
            }

            if (renderingModel.CDotShape.Boundary.Contains(pixelCoordinates,
                    _maxDotsTapDistanceInPixels))
            {
                return renderingModel.CDotShape;
            }

            if (renderingModel.DDotShape.Boundary.Contains(pixelCoordinates,
                    _maxDotsTapDistanceInPixels))
            {
                return renderingModel.DDotShape;
            }

            // The frame is hit-tested through its own IsTapped, not with the dot tolerance.
            if (renderingModel.PitchforkFrameShape.IsTapped(pixelCoordinates))
            {
                return renderingModel.PitchforkFrameShape;
            }

            return null;
        }

        public override void MoveShape(IPitchforkRenderingModel renderingModel, IShape shape,
            PixelCoordinates newCoordinates,
            IUIThreadTransformationsProvider transformationsProvider,
            Bounds screenBounds)
        {
            // When the service returns null for any of the three points, the dots stay where they
            // are, but the levels are still adjusted below.
            var (aPixel, bPixel, cPixel) =
                _getPixelCoordinatesForPitchforkService.CalculatePixelCoordinates(renderingModel, shape,
                    newCoordinates);

            if (aPixel.HasValue && bPixel.HasValue && cPixel.HasValue)
            {
                _setPixelCoordinatesForPitchforkShapesService.SetPixelCoordinatesForPoints(renderingModel, aPixel.Value, bPixel.Value, cPixel.Value);
            }

            _pitchforkLevelsService.AdjustLevels(renderingModel);
        }

        /// <summary>
        /// Reprojects from the stored prices and dates rather than from the current pixels, so
        /// after a pan or zoom the shape follows the chart data.
        /// </summary>
        public override void HandleTransformationChanges(IPitchforkRenderingModel pitchforkRenderingModel,
            IUIThreadPitchfork uiThreadPitchfork,
            IUIThreadTransformationsProvider transformationsProvider,
            Bounds screenBounds)
        {
            var aPixel = transformationsProvider.GetPixelCoordinates(uiThreadPitchfork.PointA);
            var bPixel = transformationsProvider.GetPixelCoordinates(uiThreadPitchfork.PointB);
            var cPixel = transformationsProvider.GetPixelCoordinates(uiThreadPitchfork.PointC);

            _setPixelCoordinatesForPitchforkShapesService.SetPixelCoordinatesForPoints(pitchforkRenderingModel, aPixel, bPixel, cPixel);

            _pitchforkLevelsService.AdjustLevels(pitchforkRenderingModel);
        }

        public override void UpdateDrawingPoints(IPitchforkRenderingModel renderingModel,
            IUIThreadPitchfork uiThreadPitchfork,
            IUIThreadTransformationsProvider uiThreadTransformationsProvider)
        {
            // Only A, B and C are stored in the drawing; D is not converted back.
            var aPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.ADotShape.PixelCoordinates);
            var bPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.BDotShape.PixelCoordinates);
            var cPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.CDotShape.PixelCoordinates);

            uiThreadPitchfork.PointA.Price = aPoint.Price;
            uiThreadPitchfork.PointA.DateTime = aPoint.DateTime;

            uiThreadPitchfork.PointB.Price = bPoint.Price;
            uiThreadPitchfork.PointB.DateTime = bPoint.DateTime;

            uiThreadPitchfork.PointC.Price = cPoint.Price;
            uiThreadPitchfork.PointC.DateTime = cPoint.DateTime;
        }
    }
}
