/*
 * Tests whether a tap lies within a pixel tolerance of a ray given by its start point and
 * direction.
 */
using Core.Container;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IIsRayTappedService
{
    bool IsTapped(Domain.Geometry.PixelCoordinates coordinates, double errorDistanceInPixels, Domain.Geometry.PixelCoordinates rayStartPoint, DirectionVector rayDirection);
}
