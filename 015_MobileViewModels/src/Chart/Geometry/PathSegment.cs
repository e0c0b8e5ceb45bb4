/*
 * Treats a polyline's point array as a segment from its first to its last point. An empty array
 * gives default coordinates for both ends.
 */
using System.Linq;
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public class PathSegment(PixelCoordinates[] pathPoints) : ISegment<PixelCoordinates>
{
    public PixelCoordinates[] PathPoints { get; } = pathPoints;

    public PixelCoordinates StartPoint { get; } = pathPoints.FirstOrDefault();

    public PixelCoordinates EndPoint { get; } = pathPoints.LastOrDefault();
}
