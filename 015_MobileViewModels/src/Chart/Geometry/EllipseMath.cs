/*
 * Intersects an axis-aligned ellipse with a rectangle and keeps the arcs that lie inside it, and
 * converts between points and polar angles about the center. CalculateArcSegmentsInsideBounds
 * collects crossing points edge by edge in one walk around the rectangle. It then pairs each point
 * with the next, wrapping from last to first, and keeps an arc when the ellipse point at its
 * middle angle lies inside the bounds. All members are static and share no state.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public static class EllipseMath
{
    public static PixelCoordinates GetPointAtAngle(Ellipse ellipse, double angle)
    {
        double parameterizedAngle = CalculateEllipseParameterizedAngle(ellipse, angle);
        double x = ellipse.Center.X + ellipse.RadiusX * Math.Cos(parameterizedAngle);
        double y = ellipse.Center.Y + ellipse.RadiusY * Math.Sin(parameterizedAngle);
        return new PixelCoordinates(x, y);
    }

    /// <summary>
    /// Turns a polar angle θ into the parametric angle t with tan t = (RadiusX / RadiusY)·tan θ;
    /// Atan2 keeps t in θ's quadrant, and for a circle t equals θ.
    /// </summary>
    public static double CalculateEllipseParameterizedAngle(Ellipse ellipse, double angle)
    {
        return Math.Atan2(ellipse.RadiusX * Math.Sin(angle), ellipse.RadiusY * Math.Cos(angle));
    }

    /// <summary>
    /// Polar angle of the point's offset from the center, in (-π, π].
    /// </summary>
    public static double GetAngleAtPoint(Ellipse ellipse, PixelCoordinates point)
    {
        double xDiff = point.X - ellipse.Center.X;
        double yDiff = point.Y - ellipse.Center.Y;
        return Math.Atan2(yDiff, xDiff);
    }

    public static IReadOnlyCollection<ArcSegment> CalculateArcSegmentsInsideBounds(Ellipse ellipse, in Bounds bounds)
    {
        List<ArcSegment> arcBounds = new();
        List<PixelCoordinates> crossPoints = CalculateCrossPointsWithBoundsInCwDirection(ellipse, bounds);
        // With no crossings the result is empty, whether the ellipse lies wholly inside or wholly
        // outside the bounds.
        if (crossPoints.IsEmpty())
        {
            return Array.Empty<ArcSegment>();
        }

        // Repeating the first point closes the loop, so the arc from the last crossing back to the
        // first is tested too.
        crossPoints.Add(crossPoints.First());
        for (int i = 0; i < crossPoints.Count - 1; i++)
        {
            PixelCoordinates start = crossPoints[i];
            PixelCoordinates end = crossPoints[i + 1];
            ArcSegment arc = new(ellipse, start, end);
            // The middle angle tells apart the two arcs between a pair of crossings. Take a
            // radius-10 circle at the origin and bounds x 0..20, y -20..20: arc π/2 to -π/2 has
            // middle π, point (-10, 0), outside; arc -π/2 to π/2 has middle 2π, point (10, 0),
            // inside, so only the right half is kept.
            double centerAngle = CalculateArcCenterAngle(arc.StartAngle, arc.EndAngle);
            PixelCoordinates centerPoint = GetPointAtAngle(ellipse, centerAngle);
            if (bounds.Contains(centerPoint))
            {
                arcBounds.Add(arc);
            }
        }

        return arcBounds;
    }

    /// <summary>
    /// Walks up the left edge from bottom-left, along the top, down the right and back along the
    /// bottom. When Bottom has the larger Y, each edge's crossings are sorted in walking order.
    /// </summary>
    private static List<PixelCoordinates> CalculateCrossPointsWithBoundsInCwDirection(Ellipse ellipse,
        in Bounds bounds)
    {
        List<PixelCoordinates> crossPoints = new();
        PixelCoordinates bottomLeft = new(bounds.Left, bounds.Bottom);
        PixelCoordinates bottomRight = new(bounds.Right, bounds.Bottom);
        PixelCoordinates topLeft = new(bounds.Left, bounds.Top);
        PixelCoordinates topRight = new(bounds.Right, bounds.Top);
        crossPoints.AddRange(CalculateCrossPointsWithVerticalSegment(ellipse, new Segment(bottomLeft, topLeft))
            .OrderByDescending(p => p.Y));
        crossPoints.AddRange(CalculateCrossPointsWithHorizontalSegment(ellipse, new Segment(topLeft, topRight))
            .OrderBy(p => p.X));
        crossPoints.AddRange(CalculateCrossPointsWithVerticalSegment(ellipse, new Segment(topRight, bottomRight))
            .OrderBy(p => p.Y));
        crossPoints.AddRange(CalculateCrossPointsWithHorizontalSegment(ellipse, new Segment(bottomRight, bottomLeft))
            .OrderByDescending(p => p.X));
        return crossPoints;
    }

    private static IEnumerable<PixelCoordinates>
        CalculateCrossPointsWithVerticalSegment(Ellipse ellipse, ISegment<PixelCoordinates> segment)
    {
        double x = segment.StartPoint.X;
        return CalculateCrossPointsWithVerticalLine(ellipse, x)
            .Where(point => SegmentMath.DoesPointBetweenSegmentStartAndEnd(segment, point));
    }

    private static IEnumerable<PixelCoordinates> CalculateCrossPointsWithVerticalLine(Ellipse ellipse, double x)
    {
        double radiusX = ellipse.RadiusX;
        double radiusY = ellipse.RadiusY;
        double centerX = ellipse.Center.X;
        double centerY = ellipse.Center.Y;
        // Solves the ellipse equation for (y - centerY)² at this x: negative means the line misses
        // and zero means it touches once. Radii 10, center (0, 0), x = 6: 100 - 36 = 64, so y =
        // ±8.
        double y2Expression = radiusY * radiusY - Math.Pow(radiusY / radiusX, 2) * Math.Pow(x - centerX, 2);
        if (y2Expression < 0)
        {
            return Array.Empty<PixelCoordinates>();
        }

        if (y2Expression == 0)
        {
            return new[]
            {
                new PixelCoordinates(x, centerY)
            };
        }

        double y1 = centerY + Math.Sqrt(y2Expression);
        double y2 = centerY - Math.Sqrt(y2Expression);
        return new[]
        {
            new PixelCoordinates(x, y1),
            new PixelCoordinates(x, y2)
        };
    }

    private static IEnumerable<PixelCoordinates>
        CalculateCrossPointsWithHorizontalSegment(Ellipse ellipse, ISegment<PixelCoordinates> segment)
    {
        double y = segment.StartPoint.Y;
        return CalculateCrossPointsWithHorizontalLine(ellipse, y)
            .Where(point => SegmentMath.DoesPointBetweenSegmentStartAndEnd(segment, point));
    }

    private static IEnumerable<PixelCoordinates> CalculateCrossPointsWithHorizontalLine(Ellipse ellipse, double y)
    {
        double radiusX = ellipse.RadiusX;
        double radiusY = ellipse.RadiusY;
        double centerX = ellipse.Center.X;
        double centerY = ellipse.Center.Y;
        // Same as the vertical case with the axes swapped, solving for (x - centerX)².
        double x2Expression = radiusX * radiusX - Math.Pow(radiusX / radiusY, 2) * Math.Pow(y - centerY, 2);
        if (x2Expression < 0)
        {
            return Array.Empty<PixelCoordinates>();
        }

        if (x2Expression == 0)
        {
            return new[]
            {
                new PixelCoordinates(centerX, y)
            };
        }

        double x1 = centerX + Math.Sqrt(x2Expression);
        double x2 = centerX - Math.Sqrt(x2Expression);
        return new[]
        {
            new PixelCoordinates(x1, y),
            new PixelCoordinates(x2, y)
        };
    }

    /// <summary>
    /// A negative start shifts both ends into positive range. If start is still not below end, the
    /// plain average points into the opposite arc, so π is added: π/2 and -π/2 give 0 + π = π.
    /// </summary>
    private static double CalculateArcCenterAngle(double startAngle, double endAngle)
    {
        if (startAngle < 0)
        {
            startAngle = startAngle.ConvertAngleToPositiveAngleIfNeeded();
            endAngle = endAngle.ConvertAngleToPositiveAngleIfNeeded();
        }

        double centerAngle = (startAngle + endAngle) / 2;
        if (!(startAngle < endAngle))
        {
            return centerAngle + Math.PI;
        }

        return centerAngle;
    }

    /// <summary>
    /// Sweep from start to end in increasing angle, with both ends and their difference lifted by
    /// 2π when negative. From 3π/2 to π/2 the sweep is π, and equal ends give 0.
    /// </summary>
    public static double CalculateArcSweepAngle(double startAngle, double endAngle)
    {
        startAngle = startAngle.ConvertAngleToPositiveAngleIfNeeded();
        endAngle = endAngle.ConvertAngleToPositiveAngleIfNeeded();
        return (endAngle - startAngle).ConvertAngleToPositiveAngleIfNeeded();
    }

    public static bool ContainsPoint(Ellipse ellipse, PixelCoordinates point)
    {
        return Math.Pow(point.X, 2) / Math.Pow(ellipse.RadiusX, 2) + Math.Pow(point.Y, 2) / Math.Pow(ellipse.RadiusY, 2) <= 1;
    }
}
