using System;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public static class SegmentMath
{
    /// <summary>
    /// Compares only the direction vectors, so parallel segments at different positions also count
    /// as collinear.
    /// </summary>
    public static bool AreSegmentsCollinear(ISegment<PixelCoordinates> segment1, ISegment<PixelCoordinates> segment2)
    {
        //xDif is actually value of x component in the vector
        double xDif1 = segment1.EndPoint.X - segment1.StartPoint.X;
        double xDif2 = segment2.EndPoint.X - segment2.StartPoint.X;

        double yDif1 = segment1.EndPoint.Y - segment1.StartPoint.Y;
        double yDif2 = segment2.EndPoint.Y - segment2.StartPoint.Y;

        // With no zero component, the two ratios must match within 0.0001. For example, (2, 4) and
        // (1, 2) both give 2.
        if (xDif1 != 0 && xDif2 != 0 && yDif1 != 0 && yDif2 != 0)
            return Math.Abs(xDif1 / xDif2 - yDif1 / yDif2) < 0.0001;

        if (xDif1 == 0 && xDif2 == 0 && yDif1 == 0 && yDif2 == 0)
            return true;

        //checks if dif is equal to zero to avoid division to zero
        if (xDif2 != 0)
        {
            double ratio = xDif1 / xDif2;
            return Math.Abs(xDif1 - ratio * xDif2) < 0.0001 && Math.Abs(yDif1 - ratio * yDif2) < 0.0001;
        }

        if (yDif2 != 0)
        {
            double ratio = yDif1 / yDif2;
            return Math.Abs(xDif1 - ratio * xDif2) < 0.0001 && Math.Abs(yDif1 - ratio * yDif2) < 0.0001;
        }

        // Reaching here means segment2 has zero length, so the check passes. A zero-length segment
        // therefore counts as collinear with any other segment.
        if (xDif1 != 0)
        {
            double ratio = xDif2 / xDif1;
            return Math.Abs(xDif2 - ratio * xDif1) < 0.0001 && Math.Abs(yDif2 - ratio * yDif1) < 0.0001;
        }

        if (yDif1 != 0)
        {
            double ratio = yDif2 / yDif1;
            return Math.Abs(xDif2 - ratio * xDif1) < 0.0001 && Math.Abs(yDif2 - ratio * yDif1) < 0.0001;
        }

        return false;
    }

    public static bool AreSameDirection(ISegment<PixelCoordinates> vector1, ISegment<PixelCoordinates> vector2)
    {
        //vector xDir and yDir contain signs of each component
        int xDir1 = Math.Sign(vector1.EndPoint.X - vector1.StartPoint.X);
        int xDir2 = Math.Sign(vector2.EndPoint.X - vector2.StartPoint.X);
        int yDir1 = Math.Sign(vector1.EndPoint.Y - vector1.StartPoint.Y);
        int yDir2 = Math.Sign(vector2.EndPoint.Y - vector2.StartPoint.Y);

        //set 1 if x or y component is 0, cause if xDir = 0 it means that vector component xDif = 0
        xDir1 = xDir1 == 0 ? 1 : xDir1;
        xDir2 = xDir2 == 0 ? 1 : xDir2;
        yDir1 = yDir1 == 0 ? 1 : yDir1;
        yDir2 = yDir2 == 0 ? 1 : yDir2;

        return xDir1 == xDir2 && yDir1 == yDir2 && AreSegmentsCollinear(vector1, vector2);
    }

    public static bool DoesPointBelongToVector(ISegment<PixelCoordinates> segment, PixelCoordinates point)
    {
        var line = new Line(segment.StartPoint, segment.EndPoint);
        return LineMath.DoesPointBelongToLine(line, point) && DoesPointBetweenSegmentStartAndEnd(segment, point);
    }

    /// <summary>
    /// This is a bounding-box test widened by 0.0001. It means "on the segment" only for a point
    /// already known to lie on the segment's line.
    /// </summary>
    public static bool DoesPointBetweenSegmentStartAndEnd(ISegment<PixelCoordinates> segment, PixelCoordinates point)
    {
        return point.X >= Math.Min(segment.StartPoint.X, segment.EndPoint.X) - 0.0001 &&
               point.X <= Math.Max(segment.StartPoint.X, segment.EndPoint.X) + 0.0001 &&
               point.Y >= Math.Min(segment.StartPoint.Y, segment.EndPoint.Y) - 0.0001 &&
               point.Y <= Math.Max(segment.StartPoint.Y, segment.EndPoint.Y) + 0.0001;
    }

    /// <summary>
    /// Y is negated, so a segment with decreasing Y gets a positive angle. For example, (0, 0) to
    /// (1, -1) is 45 degrees. Results range from -180 to 180.
    /// </summary>
    public static double CalculateAngelBetweenVectorAndXAxis(ISegment<PixelCoordinates> segment)
    {
        double vX = segment.EndPoint.X - segment.StartPoint.X;
        double vY = segment.EndPoint.Y - segment.StartPoint.Y;

        return Math.Atan2(-vY, vX).RadiansToDegrees();
    }

    /// <summary>
    /// Calculate crosspoint by line formula.This solo doesn't necessarily mean that segments have crosspoint:
    /// (just such imagine arbitrary segments on 2 lines. For example, line1 is y = 10x + 18, line2 is y = 3x - 2.
    /// Get their crossing point, fe. (-0.2 ; 16), then change segments. fe. now arbitrary vector begins at (30 ; -88)
    /// and ends at (16 ; 0), segment (-2; 8) to (-17 ; 51), these points don't minimize and maximize (-1 ; -12),
    /// (-0.3 ; 16), so it is wrong to say that segments cross in (-0.2 ; 16), because this point aloud for line1 and
    /// line2, but not for arbitrary segments)
    /// </summary>
    private static PixelCoordinates? CalculateCrossPoint(ISegment<PixelCoordinates> segment1, ISegment<PixelCoordinates> segment2)
    {
        var line1 = new Line(segment1.StartPoint, segment1.EndPoint);
        var line2 = new Line(segment2.StartPoint, segment2.EndPoint);

        // Parallel or coincident lines give null here, even when the segments overlap.
        PixelCoordinates? crossPoint = LineMath.CalculateLinesCrossPoint(line1, line2);
        if (!crossPoint.HasValue)
            return null;

        //is cross point between 2 x coordinates of the segment
        if (!DoesPointBetweenSegmentStartAndEnd(segment1, crossPoint.Value) ||
            !DoesPointBetweenSegmentStartAndEnd(segment2, crossPoint.Value))
            return null;

        return crossPoint;
    }

    /// <summary>
    /// Edges are checked in the order left, top, right, bottom. A crossing exactly at a corner can
    /// be found by both adjacent edges. Only the first two hits are kept.
    /// </summary>
    public static (PixelCoordinates? First, PixelCoordinates? Second) CalculateCrossPointsWithBounds(ISegment<PixelCoordinates> segment, in Bounds bounds)
    {
        var bottomLeft = new PixelCoordinates(bounds.Left, bounds.Bottom);
        var bottomRight = new PixelCoordinates(bounds.Right, bounds.Bottom);
        var topLeft = new PixelCoordinates(bounds.Left, bounds.Top);
        var topRight = new PixelCoordinates(bounds.Right, bounds.Top);

        PixelCoordinates[] pointsToConnect = new Segment[]
        {
            new(bottomLeft, topLeft),
            new(topLeft, topRight),
            new(topRight, bottomRight),
            new(bottomRight, bottomLeft)
        }.Select(s => CalculateCrossPoint(segment, s)).ExceptNull().ToArray();

        if (pointsToConnect.Length == 0)
            return (null, null);

        if (pointsToConnect.Length == 1)
            return (pointsToConnect[0], null);

        // Orders the hits by distance from the segment start. With bounds 0..100 and segment (-50,
        // 50)→(150, 50), the result is (0, 50) then (100, 50).
        double first = CalculateMagnitude(new Segment(pointsToConnect[0], segment.StartPoint));
        double second = CalculateMagnitude(new Segment(pointsToConnect[1], segment.StartPoint));

        (PixelCoordinates, PixelCoordinates) t = first < second
            ? (pointsToConnect[0], pointsToConnect[1])
            : (pointsToConnect[1], pointsToConnect[0]);

        return (t.Item1, t.Item2);
    }

    /// <summary>
    /// Calculate Magnitude by Pythagorean theorem. Distance between 2 points
    /// </summary>
    private static double CalculateMagnitude(ISegment<PixelCoordinates> segment)
    {
        double a = Math.Pow(segment.EndPoint.X - segment.StartPoint.X, 2);
        double b = Math.Pow(segment.EndPoint.Y - segment.StartPoint.Y, 2);
        return Math.Sqrt(a + b);
    }
}
