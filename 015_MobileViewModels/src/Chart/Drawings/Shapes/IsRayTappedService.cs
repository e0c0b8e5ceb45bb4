/*
 * Builds a ray from the start point along the direction and reports a tap when the point's
 * distance to it is strictly below the tolerance, so a distance equal to it is a miss.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

[Export(typeof(IIsRayTappedService))]
public class IsRayTappedService : IIsRayTappedService
{
    public bool IsTapped(Domain.Geometry.PixelCoordinates coordinates, double errorDistanceInPixels, Domain.Geometry.PixelCoordinates rayStartPoint,
        DirectionVector rayDirection)
    {
        Ray ray = new Ray(rayStartPoint, rayDirection);

        return RayMath.CalculateDistanceBetweenRayAndPoint(ray, coordinates) < errorDistanceInPixels;
    }
}
