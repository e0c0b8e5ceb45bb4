/*
 * Clips an ellipse arc to the canvas. AdjustArc asks EllipseMath for the parts of the arc's base
 * ellipse that lie inside the canvas bounds. It intersects each part with the original arc's angle
 * range and returns zero or more arcs. The private helpers test how an ellipse and the bounds
 * contain each other. They can also join clipped arcs into one closed path by adding
 * bound-following connectors between arcs whose ends don't meet, and back to the first arc's
 * start. The class holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

public static class EllipseDrawingsCuttingService
{
    public static IReadOnlyCollection<ArcSegment> AdjustArc(ArcSegment originalArcSegment, IPixelCanvas canvas)
    {
        // canvasBounds is passed by ref, so the Contains check below sees the bounds as
        // CalculateArcSegmentsInsideBounds leaves them.
        var canvasBounds = canvas.GetBounds();
        var arcInsidesBounds = EllipseMath.CalculateArcSegmentsInsideBounds(
            originalArcSegment.BaseEllipse,
            ref canvasBounds);

        // With no parts inside the bounds, the arc is treated as wholly inside or wholly outside.
        // Testing only its start point then decides between returning it unchanged and returning
        // nothing.
        if (arcInsidesBounds.IsEmpty())
        {
            if (!canvasBounds.Contains(originalArcSegment.StartPoint))
            {
                return Array.Empty<ArcSegment>();
            }

            return new[] { originalArcSegment };
        }

        var result = new List<ArcSegment>();

        foreach (var arcSegment in arcInsidesBounds)
        {
            // Align the angles so the calculations don't need to process values that are inside the interval Π,2Π
            var originalStartAngle = originalArcSegment.StartAngle;
            var originalEndAngle = originalArcSegment.EndAngle.MoveAngleAboveStartAngle(originalStartAngle);
            var partStartAngle = arcSegment.StartAngle.MoveAngleAboveStartAngle(originalStartAngle);
            var partEndAngle = arcSegment.EndAngle.MoveAngleAboveStartAngle(originalStartAngle);
            var angles = new[] { originalEndAngle, partStartAngle, partEndAngle };
            // Which of the three angles is smallest tells how the part overlaps the original range
            // beginning at originalStartAngle. E.g. original 0..3 with part 1..2 sorts to [1,2,3]
            // and yields 1..2, and part 2..4 sorts to [2,3,4] and yields 2..3.
            var minAngle = angles.OrderBy(a => a).ToArray();

            // When the original end comes first, either the part starts past the original arc and
            // is skipped, or it wraps past the start (partStart > partEnd) and so covers the whole
            // original arc.
            if (minAngle[0] == originalEndAngle)
            {
                // The drawings was not cut by the screen
                if (partStartAngle > partEndAngle)
                {
                    result.Add(originalArcSegment);
                }
            }
            else if (minAngle[0] == partStartAngle)
            {
                // The part starts inside the original range, and the new arc ends at whichever of
                // partEndAngle and originalEndAngle comes first.
                result.Add(new ArcSegment(originalArcSegment.BaseEllipse, minAngle[0], minAngle[1]));
            }
            else
            {
                // The smallest angle is partEndAngle
                if (partStartAngle < originalEndAngle)
                {
                    result.Add(new ArcSegment(originalArcSegment.BaseEllipse, partStartAngle, originalEndAngle));
                }

                result.Add(new ArcSegment(originalArcSegment.BaseEllipse, originalStartAngle, partEndAngle));
            }
        }

        return result;
    }

    private static bool IsEllipseEntirelyInsideScreenBounds(Ellipse ellipse, Bounds canvasBounds)
    {
        // Only the center and the point RadiusX to its right are tested, and true means both lie
        // inside the bounds.
        if (!canvasBounds.Contains(ellipse.Center))
        {
            return false;
        }

        var rightSidePoint = new PixelCoordinates(ellipse.Center.X + ellipse.RadiusX, ellipse.Center.Y);
        return canvasBounds.Contains(rightSidePoint);
    }

    private static bool IsEllipseContainsScreenBounds(Ellipse ellipse, Bounds canvasBounds)
    {
        // Only the center point of the bounds is tested against the ellipse.
        var mostProbableEllipseInsidePoint = new PixelCoordinates(
            (canvasBounds.Right + canvasBounds.Left) / 2d,
            (canvasBounds.Top + canvasBounds.Bottom) / 2d);

        return EllipseMath.ContainsPoint(ellipse, mostProbableEllipseInsidePoint);
    }

    private static IReadOnlyCollection<ISegment<PixelCoordinates>> ConnectArcSegmentsWithLinearSegments(
        IEnumerable<ArcSegment> arcSegmentsInsideBounds,
        Bounds canvasBounds)
    {
        var pathSegments = new List<ISegment<PixelCoordinates>>();
        // Holds the end of the last segment added. It stays null until the first arc, so that arc
        // is added without a connector.
        PixelCoordinates? lastPointIfExists = null;

        foreach (var arcSegment in arcSegmentsInsideBounds)
        {
            // Consecutive arcs that already meet need no connector between them.
            if (!lastPointIfExists.HasValue || lastPointIfExists == arcSegment.StartPoint)
            {
                pathSegments.Add(arcSegment);
                lastPointIfExists = arcSegment.EndPoint;

                continue;
            }

            // A gap between two arcs is bridged along the canvas bounds before the next arc is
            // added.
            AddLinearSegmentConnectingPointsOnCanvasBounds(
                pathSegments,
                lastPointIfExists.Value,
                arcSegment.StartPoint,
                canvasBounds);
            pathSegments.Add(arcSegment);
            lastPointIfExists = arcSegment.EndPoint;
        }

        // Empty input returns the empty list, and the short-circuit keeps First() from running on
        // it. Otherwise the path is closed back to the first arc's start unless it already ends
        // there.
        if (!lastPointIfExists.HasValue || lastPointIfExists.Value == pathSegments.First().StartPoint)
        {
            return pathSegments;
        }

        AddLinearSegmentConnectingPointsOnCanvasBounds(
            pathSegments,
            lastPointIfExists.Value,
            pathSegments.First().StartPoint,
            canvasBounds);

        return pathSegments;
    }

    private static void AddLinearSegmentConnectingPointsOnCanvasBounds(
        ICollection<ISegment<PixelCoordinates>> pathSegments,
        PixelCoordinates startPoint,
        PixelCoordinates endPoint,
        Bounds canvasBounds)
    {
        var points = new List<PixelCoordinates>();
        // The connector's points come from PointsOnBoundsConnectionService starting with
        // Direction.Up, and all of them become one PathSegment.
        PointsOnBoundsConnectionService.AddBoundsCornersBetweenPoints(
            points,
            Direction.Up,
            startPoint,
            endPoint,
            canvasBounds);
        pathSegments.Add(new PathSegment(points.ToArray()));
    }
}
