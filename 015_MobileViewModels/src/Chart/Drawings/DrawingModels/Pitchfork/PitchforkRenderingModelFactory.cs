/*
 * Builds a pitchfork rendering model from three pixel anchors A, B and C. The calculator derives D
 * from B and C, and X from the pitchfork type with A and B. The frame shape gets a direction
 * vector built from X and D. SetPixelCoordinatesForPitchforkShapesService repeats the same
 * derivation when points move, so the two must stay in step for a model to look the same after
 * creation and after an update.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Core.Tools;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;

[SuppressMessage("ReSharper", "UnassignedField.Global")]
[Export(InstanceKind.PerDependency, contract: typeof(IPitchforkRenderingModelFactory))]
public sealed class PitchforkRenderingModelFactory : IPitchforkRenderingModelFactory
{
    private readonly IIsLineTappedService _isLineTappedService;
    private readonly IIsRayTappedService _isRayTappedService;
    private readonly ILineParametersFactory _lineParametersFactory;
    private readonly IPitchforkPixelCoordinatesCalculator _pixelCoordinatesCalculator;

    public PitchforkRenderingModelFactory(
        IIsRayTappedService isRayTappedService, 
        IIsLineTappedService isLineTappedService,
        ILineParametersFactory lineParametersFactory,
        IPitchforkPixelCoordinatesCalculator pixelCoordinatesCalculator)
    {
        _isRayTappedService = isRayTappedService;
        _isLineTappedService = isLineTappedService;
        _lineParametersFactory = lineParametersFactory;
        _pixelCoordinatesCalculator = pixelCoordinatesCalculator;
    }

    public IPitchforkRenderingModel Create(
        IUIThreadPitchfork uiThreadPitchfork, PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates)
    {
        // D depends only on B and C, not on the pitchfork type.
        var dPixelCoordinates = _pixelCoordinatesCalculator.CalculateDCoordinates(bPixelCoordinates, cPixelCoordinates);
        // X depends on the type, so different pitchfork types with the same anchors can give
        // different frames.
        var xPixelCoordinates = _pixelCoordinatesCalculator.CalculateXCoordinates(uiThreadPitchfork.PitchforkType, aPixelCoordinates, bPixelCoordinates);
        // The vector is built from X and D in that order.
        var direction = new DirectionVector(xPixelCoordinates, dPixelCoordinates);
        // Only the Speed type omits the AB line; every other type draws it.
        var drawABline = uiThreadPitchfork.PitchforkType != PitchforkType.Speed;
        
        // Line parameters are taken from the drawing's style once, at creation.
        var frameShape = new PitchforkFrameShape(
            aPixelCoordinates, bPixelCoordinates, cPixelCoordinates, xPixelCoordinates, direction, drawABline, 
            ShapeMovingInteractionKind.MoveVerticallyAndHorizontally, _lineParametersFactory.CreateFromDrawing(uiThreadPitchfork),
            _isRayTappedService, _isLineTappedService);

        const ShapeMovingInteractionKind shapeMovingInteractionKind = ShapeMovingInteractionKind.MoveVerticallyAndHorizontally;
        
        // Each dot, including the computed D, can be dragged in both directions.
        var aDotShape = new DotShape(aPixelCoordinates, shapeMovingInteractionKind);
        var bDotShape = new DotShape(bPixelCoordinates, shapeMovingInteractionKind);
        var cDotShape = new DotShape(cPixelCoordinates, shapeMovingInteractionKind);
        var dDotShape = new DotShape(dPixelCoordinates, shapeMovingInteractionKind);

        // PlacementState and Levels keep the model's defaults, Finished and empty, because they
        // are not set here.
        var renderingModel = new PitchforkRenderingModel(uiThreadPitchfork.DrawingId, uiThreadPitchfork.PitchforkType, frameShape, aDotShape, bDotShape, cDotShape, dDotShape);
        return renderingModel;
    }
}
