using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    /// <summary>
    /// Computes the pitchfork's new A, B and C pixel points when one of its shapes is dragged.
    /// All three are null when the shape is not part of the pitchfork.
    /// </summary>
    public interface IGetPixelCoordinatesForPitchforkService
    {
        (PixelCoordinates? APixelCoordinates, PixelCoordinates? BPixelCoordinates, PixelCoordinates? CPixelCoordinates) CalculatePixelCoordinates(
            IPitchforkRenderingModel renderingModel, IShape shape, PixelCoordinates newCoordinates);

        (PixelCoordinates? APixelCoordinates, PixelCoordinates? BPixelCoordinates, PixelCoordinates? CPixelCoordinates) CalculatePixelCoordinatesForPrototype(
            IPitchforkRenderingModel renderingModel, IShape shape, PixelCoordinates newCoordinates);
    }
}
