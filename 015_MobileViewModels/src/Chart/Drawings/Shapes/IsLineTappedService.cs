/*
 * Decides whether a tap lands on a line between two pixel points, which may be open past either
 * end. The tap must first be within the tolerance of the infinite line through the points. Its
 * perpendicular foot is then checked against the segment, or against the half-line that the
 * extension flags allow.
 */
using Core.Container;
using Mobile.Domain.Drawings.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

[Export(typeof(IIsLineTappedService))]
public class IsLineTappedService : IIsLineTappedService
{
    public bool IsTapped(Domain.Geometry.PixelCoordinates coordinates, double errorDistanceInPixels, Domain.Geometry.PixelCoordinates startPixelCoordinates,
        Domain.Geometry.PixelCoordinates endPixelCoordinates, bool extendInfinitelyToLeft, bool extendInfinitelyToRight)
    {
        Segment segment = new(startPixelCoordinates, endPixelCoordinates);
        
        Line line = new(segment.StartPoint, segment.EndPoint);

        // A distance exactly equal to the tolerance still passes, so this check is inclusive.
        if (LineMath.CalculateDistanceBetweenLineAndPoint(line, coordinates) > errorDistanceInPixels)
        {
            return false;
        }

        Domain.Geometry.PixelCoordinates? crossPoint = LineMath.CalculateLineAndPerpendicularCrossPoint(line, coordinates);

        if (crossPoint == null)
        {
            return false;
        }

        if (extendInfinitelyToLeft && extendInfinitelyToRight)
        {
            return true;
        }

        if (!extendInfinitelyToLeft && !extendInfinitelyToRight)
        {
            return SegmentMath.DoesPointBelongToVector(segment, crossPoint.Value);
        }

        // Left and right mean the start and end sides, not screen X. With only the right flag set,
        // the foot must lie from the start onward toward and past the end.
        if (extendInfinitelyToRight)
        {
            Segment crossComputingSegment = new(segment.StartPoint, crossPoint.Value);
            return SegmentMath.AreSameDirection(segment, crossComputingSegment);
        }

        if (extendInfinitelyToLeft)
        {
            Segment crossComputingSegment = new(segment.EndPoint, crossPoint.Value);
            return !SegmentMath.AreSameDirection(segment, crossComputingSegment);
        }

        return false;
    }
}
