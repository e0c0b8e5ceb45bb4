using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Magnet
{
    public interface IMagneticPixelCoordinatesCalculator
    {
        PixelCoordinates Calculate(PixelCoordinates pixelCoordinates, MagnetType magnetType);
    }
}
