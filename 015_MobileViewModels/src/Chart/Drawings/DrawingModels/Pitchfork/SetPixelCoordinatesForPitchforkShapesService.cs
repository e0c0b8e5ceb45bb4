/*
 * Repositions the shapes of an existing pitchfork model after anchors A, B or C change. It
 * recomputes D and X with the same calculator calls the factory uses. It then writes the new
 * points to the four dots and to the frame, including its direction vector.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;

[Export(InstanceKind.PerDependency, contract: typeof(ISetPixelCoordinatesForPitchforkShapesService))]
public sealed class SetPixelCoordinatesForPitchforkShapesService : ISetPixelCoordinatesForPitchforkShapesService
{
    private readonly IPitchforkPixelCoordinatesCalculator _pitchforkPixelCoordinatesCalculator;

    public SetPixelCoordinatesForPitchforkShapesService(IPitchforkPixelCoordinatesCalculator pitchforkPixelCoordinatesCalculator)
    {
        _pitchforkPixelCoordinatesCalculator = pitchforkPixelCoordinatesCalculator;
    }

    public void SetPixelCoordinatesForPoints(IPitchforkRenderingModel pitchforkRenderingModel,
        PixelCoordinates aCoordinates, PixelCoordinates bCoordinates, PixelCoordinates cCoordinates)
    {
        var dPixelCoordinates =
            _pitchforkPixelCoordinatesCalculator.CalculateDCoordinates(bCoordinates, cCoordinates);
        // Uses the model's current PitchforkType, so a changed type takes effect on the next call.
        var xPixelCoordinates =
            _pitchforkPixelCoordinatesCalculator.CalculateXCoordinates(pitchforkRenderingModel.PitchforkType, aCoordinates, bCoordinates);
        
        pitchforkRenderingModel.ADotShape.PixelCoordinates = aCoordinates;
        pitchforkRenderingModel.BDotShape.PixelCoordinates = bCoordinates;
        pitchforkRenderingModel.CDotShape.PixelCoordinates = cCoordinates;
        // D is always derived, so any value set on the D dot directly is overwritten here.
        pitchforkRenderingModel.DDotShape.PixelCoordinates = dPixelCoordinates;

        // Recomputed on each call so that switching to or from Speed shows or hides the AB line.
        pitchforkRenderingModel.PitchforkFrameShape.DrawABLine = pitchforkRenderingModel.PitchforkType != Domain.Drawings.Pitchfork.PitchforkType.Speed;
        pitchforkRenderingModel.PitchforkFrameShape.APixelCoordinates = aCoordinates;
        pitchforkRenderingModel.PitchforkFrameShape.BPixelCoordinates = bCoordinates;
        pitchforkRenderingModel.PitchforkFrameShape.CPixelCoordinates = cCoordinates;
        pitchforkRenderingModel.PitchforkFrameShape.XPixelCoordinates = xPixelCoordinates;
        // Built last from the new X and D, in the same order the factory uses.
        pitchforkRenderingModel.PitchforkFrameShape.Direction = new DirectionVector(xPixelCoordinates, dPixelCoordinates);
    }
}
