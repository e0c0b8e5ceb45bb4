/*
 * Fits lines, rectangles, triangles and bands between two lines to the canvas bounds in pixel
 * space. Lines are cut to the part inside the bounds, and rectangle corners are clamped. Closed
 * shapes are cut edge by edge with AdjustLine, and the visible pieces are rejoined into one
 * polygon. Gaps are filled by walking the canvas border through PointsOnBoundsConnectionService in
 * the shape's winding direction. When no edge is visible, the canvas centre decides between the
 * whole canvas rectangle and an empty path. The class holds no fields, and each public method
 * reads the bounds from the canvas itself.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;
using Mobile.Views.Canvas;
using Mobile.ViewModels.Chart.Geometry;
using Bounds = Mobile.ViewModels.Chart.Geometry.Bounds;

namespace Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

public static class LinearDrawingCuttingService
{
	public static (PixelCoordinates? start, PixelCoordinates? end) AdjustLine(PixelCoordinates start, PixelCoordinates end, IPixelCanvas canvas)
	{
		var canvasBounds = canvas.GetBounds();
		return AdjustLine(start, end, canvasBounds);
	}

	/// <summary>
	/// Returns the part of the segment inside canvasBounds, or a null pair when the segment does
	/// not reach the canvas; both callers in this class skip a null pair.
	/// </summary>
	private static (PixelCoordinates? start, PixelCoordinates? end) AdjustLine(PixelCoordinates start, PixelCoordinates end, Bounds canvasBounds)
	{
		var isStartInsideBounds = canvasBounds.Contains(start, 0);
		var isEndInsideBounds = canvasBounds.Contains(end, 0);

		if (isStartInsideBounds && isEndInsideBounds)
		{
			return (start, end);
		}

		// Only reached when at least one end is outside; the cross points are where the segment
		// meets the border.
		var segmentCrossPoints = SegmentMath.CalculateCrossPointsWithBounds(new Segment(start, end), ref canvasBounds);
		var firstCrossPoint = segmentCrossPoints.First;
		var secondCrossPoint = segmentCrossPoints.Second;

		// With no crossing nothing of the segment is drawn.
		if (firstCrossPoint == null && secondCrossPoint == null)
		{
			return (null, null);
		}

		// An outside start moves to the first crossing; a start inside stays where it is.
		var newStart = !isStartInsideBounds && firstCrossPoint is not null ? firstCrossPoint.Value : start;
		// An outside end takes the second crossing, or the first when only one exists; e.g. start
		// inside and end outside gives a single crossing, which becomes the new end.
		var newEnd = isEndInsideBounds ? end : secondCrossPoint ?? firstCrossPoint!.Value;
		return (newStart, newEnd);
	}

	/// <summary>
	/// The two opposite corners are clamped independently, so a rectangle partly off the canvas
	/// shrinks to its visible part and one wholly past an edge collapses onto that edge.
	/// </summary>
	public static (PixelCoordinates aCoordinates, PixelCoordinates cCoordinates) AdjustRectangle(
		PixelCoordinates aCoordinates, PixelCoordinates cCoordinates, IPixelCanvas canvas)
	{
		var canvasBounds = canvas.GetBounds();
		var newACoordinates = AdjustPoint(aCoordinates, canvasBounds);
		var newCCoordinates = AdjustPoint(cCoordinates, canvasBounds);
		return (newACoordinates, newCCoordinates);
	}

	/// <summary>
	/// Clamps each coordinate into its range, assuming Left ≤ Right and Top ≤ Bottom; e.g. with
	/// Left 0 and Right 100, x = -5 becomes 0 and x = 120 becomes 100.
	/// </summary>
	private static PixelCoordinates AdjustPoint(PixelCoordinates point, Bounds bounds)
	{
		var x = point.X;
		if (x < bounds.Left)
		{
			x = bounds.Left;
		}
		else if (x > bounds.Right)
		{
			x = bounds.Right;
		}

		var y = point.Y;
		if (y < bounds.Top)
		{
			y = bounds.Top;
		}
		else if (y > bounds.Bottom)
		{
			y = bounds.Bottom;
		}

		return new PixelCoordinates(x, y);
	}

	public static IEnumerable<PixelCoordinates> AdjustTriangle(
		PixelCoordinates aCoordinates,
		PixelCoordinates bCoordinates,
		PixelCoordinates cCoordinates,
		IPixelCanvas canvas)
	{
		// The winding tells the border walk which way round the inside lies: C above the AB line
		// gives CounterClockwise.
		var direction = GetTriangleDirection(aCoordinates, bCoordinates, cCoordinates);
		// A is repeated at the end so that the edge C→A is clipped too and the path is closed.
		var path = new[] { aCoordinates, bCoordinates, cCoordinates, aCoordinates };
		return AdjustClosedPath(path, direction, canvas);
	}

	private static Direction GetTriangleDirection(PixelCoordinates aCoordinates, PixelCoordinates bCoordinates, PixelCoordinates cCoordinates)
	{
		var abLine = new Line(aCoordinates, bCoordinates);
		return LineMath.IsPointAboveLine(abLine, cCoordinates) ? Direction.CounterClockwise : Direction.Clockwise;
	}

	/// <summary>
	/// Builds the loop start1→end1→end2→start2→start1. The connector at an infinitely extended side
	/// is left out, so the border walk closes that side instead.
	/// </summary>
	public static IEnumerable<PixelCoordinates> AdjustFillingBetweenLines(
		PixelCoordinates startLine1,
		PixelCoordinates endLine1,
		PixelCoordinates startLine2,
		PixelCoordinates endLine2,
		bool extendInfinitelyToStart,
		bool extendInfinitelyToEnd,
		IPixelCanvas canvas)
	{
		var pathSegments = new List<Segment>();
		AddSegmentToListIfItIsInsideBounds(startLine1, endLine1, pathSegments, canvas);
		if (!extendInfinitelyToEnd)
		{
			AddSegmentToListIfItIsInsideBounds(endLine1, endLine2, pathSegments, canvas);
		}
		
		AddSegmentToListIfItIsInsideBounds(endLine2, startLine2, pathSegments, canvas);
		if (!extendInfinitelyToStart)
		{
			AddSegmentToListIfItIsInsideBounds(startLine2, startLine1, pathSegments, canvas);
		}

		var bounds = canvas.GetBounds();
		var direction = GetTriangleDirection(startLine1, endLine1, endLine2);
		
		// When no part of the loop is visible, the canvas lies either wholly inside the band or
		// wholly outside it.
		return pathSegments.IsEmpty() 
			? ReturnBoundsRectIfBoundsAreBetweenTwoLines(startLine1, endLine1, startLine2, endLine2, extendInfinitelyToStart, extendInfinitelyToEnd, bounds) 
			: JoinSegmentEndsWithBoundsBorders(pathSegments, direction, bounds);
	}

	/// <summary>
	/// Drops a segment with nothing on the canvas, which leaves a gap for the border walk to fill.
	/// </summary>
	private static void AddSegmentToListIfItIsInsideBounds(PixelCoordinates start, PixelCoordinates end, List<Segment> segments, IPixelCanvas canvas)
	{
		var (adjustedStart, adjustedEnd) = AdjustLine(start, end, canvas);
		if (adjustedStart == null || adjustedEnd == null)
		{
			return;
		}

		segments.Add(new Segment(adjustedStart.Value, adjustedEnd.Value));
	}

	private static IEnumerable<PixelCoordinates> AdjustClosedPath(IReadOnlyList<PixelCoordinates> originalPath, Direction direction, IPixelCanvas canvas)
	{
		// Fewer than two points form no edge, so the path is returned unchanged.
		if (originalPath.Count < 2)
		{
			return originalPath;
		}

		var bounds = canvas.GetBounds();
		var originalPathInsideBounds = CalculatePathSegmentsInsideBounds(originalPath, bounds);
		return originalPathInsideBounds.IsEmpty() 
			? ReturnBoundsRectIfBoundsAreInsidePath(originalPath, direction, bounds) 
			: JoinSegmentEndsWithBoundsBorders(originalPathInsideBounds, direction, bounds);
	}

	/// <summary>
	/// The rectangle is five points ending on its first corner, closed like the other returned
	/// paths.
	/// </summary>
	private static IEnumerable<PixelCoordinates> ReturnBoundsRectIfBoundsAreBetweenTwoLines(
		PixelCoordinates startLine1,
		PixelCoordinates endLine1,
		PixelCoordinates startLine2, 
		PixelCoordinates endLine2, 
		bool extendInfinitelyToStart, 
		bool extendInfinitelyToEnd,
		Bounds canvasBounds)
	{
		return IsBoundsAreBetweenTwoLines(startLine1, endLine1, startLine2, endLine2, extendInfinitelyToStart, extendInfinitelyToEnd, canvasBounds) 
			? new[]
			{
				new PixelCoordinates(canvasBounds.Left, canvasBounds.Top),
				new PixelCoordinates(canvasBounds.Right, canvasBounds.Top),
				new PixelCoordinates(canvasBounds.Right, canvasBounds.Bottom),
				new PixelCoordinates(canvasBounds.Left, canvasBounds.Bottom),
				new PixelCoordinates(canvasBounds.Left, canvasBounds.Top)
			}
			: Array.Empty<PixelCoordinates>();
	}
	
	private static bool IsBoundsAreBetweenTwoLines(
		PixelCoordinates startLine1,
		PixelCoordinates endLine1,
		PixelCoordinates startLine2,
		PixelCoordinates endLine2,
		bool extendInfinitelyToStart,
		bool extendInfinitelyToEnd,
		Bounds canvasBounds)
	{
		var firstLine = new Line(startLine1, endLine1);
		var secondLine = new Line(startLine2, endLine2);
		// The canvas centre stands for the whole canvas; this is reached only when no clipped edge
		// crosses the canvas.
		var boundsCenterPoint = new PixelCoordinates((canvasBounds.Right + canvasBounds.Left) / 2.0, (canvasBounds.Top + canvasBounds.Bottom) / 2.0);
		
		var isBoundsCenterBetweenTwoLines = LineMath.IsPointBetweenTwoLines(firstLine, secondLine, boundsCenterPoint);
		if (!isBoundsCenterBetweenTwoLines)
		{
			return false;
		}

		// A finite end closes the band with a line joining the two ends. The centre must also lie
		// on its inner side, judged by the winding of start1, end1 and end2.
		if (!extendInfinitelyToEnd)
		{
			var (firstLineEndPoint, secondLineEndPoint) = CreateEndsConnectingLine(startLine1, endLine1, startLine2, endLine2);
			var endsConnectingLine = new Line(firstLineEndPoint, secondLineEndPoint);
			var direction = GetTriangleDirection(startLine1, firstLineEndPoint, secondLineEndPoint);
			
			if (!IsPointInsidePathSegment(direction, endsConnectingLine, boundsCenterPoint))
			{
				return false;
			}
		}

		if (!extendInfinitelyToStart)
		{
			// The tuple holds the second line's start first, and the winding runs from these two
			// points towards end1.
			var (firstLineStartPoint, secondLineStartPoint) = GetStartsConnectingLinePoints(startLine1, endLine1, startLine2, endLine2);
			var startsConnectingLine = new Line(firstLineStartPoint, secondLineStartPoint);
			var direction = GetTriangleDirection(firstLineStartPoint, secondLineStartPoint, endLine1);

			if (!IsPointInsidePathSegment(direction, startsConnectingLine, boundsCenterPoint))
			{
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// The inner side of an edge depends on winding: below the line for Clockwise, above it for
	/// CounterClockwise.
	/// </summary>
	private static bool IsPointInsidePathSegment(Direction direction, Line endsConnectingLine, PixelCoordinates boundsCenterPoint)
	{
		var isPointInsidePathSegment = direction == Direction.Clockwise 
			? LineMath.IsPointBelowLine(endsConnectingLine, boundsCenterPoint) 
			: LineMath.IsPointAboveLine(endsConnectingLine, boundsCenterPoint);
		return isPointInsidePathSegment;
	}

	private static (PixelCoordinates, PixelCoordinates) GetStartsConnectingLinePoints(PixelCoordinates startLine1, PixelCoordinates endLine1, PixelCoordinates startLine2, PixelCoordinates endLine2)
	{
		// Distinct starts are joined directly. A shared start would give a line through one point,
		// so each start is moved one unit along its own line.
		if (startLine1 != startLine2)
		{
			return (startLine2, startLine1);
		}
		
		var firstLineStartPoint = CalculateCloseToStartPoint(startLine1, endLine1);
		var secondLineStartPoint = CalculateCloseToStartPoint(startLine2, endLine2);
		return (secondLineStartPoint, firstLineStartPoint);
	}
	
	private static (PixelCoordinates, PixelCoordinates) CreateEndsConnectingLine(PixelCoordinates startLine1, PixelCoordinates endLine1, PixelCoordinates startLine2, PixelCoordinates endLine2)
	{
		// Same rule as for the starts: a shared end point is replaced by a point one unit back
		// along each line.
		if (endLine1 != endLine2)
		{
			return (endLine1, endLine2);
		}
		
		var firstLineEndPoint = CalculateCloseToEndPoint(startLine1, endLine1);
		var secondLineEndPoint = CalculateCloseToEndPoint(startLine2, endLine2);
		return (firstLineEndPoint, secondLineEndPoint);
	}
	
	/// <summary>
	/// Steps one unit from the start towards the end: start (0,0), end (3,4) gives length 5, unit
	/// step (0.6,0.8), result (0.6,0.8).
	/// </summary>
	private static PixelCoordinates CalculateCloseToStartPoint(PixelCoordinates startLine1, PixelCoordinates endLine1)
	{
		var vector = endLine1 - startLine1;
		var dx = vector / vector.Magnitude;
		var pointCloseToStart = startLine1 + dx;
		return pointCloseToStart;
	}
	
	/// <summary>
	/// Steps one unit back from the end; for the same line the result is (2.4,3.2).
	/// </summary>
	private static PixelCoordinates CalculateCloseToEndPoint(PixelCoordinates startLine, PixelCoordinates endLine)
	{
		var vector = endLine - startLine;
		var dx = vector / vector.Magnitude;
		var pointCloseToEnd = endLine - dx;
		return pointCloseToEnd;
	}

	private static IEnumerable<PixelCoordinates> ReturnBoundsRectIfBoundsAreInsidePath(
		IReadOnlyList<PixelCoordinates> path,
		Direction direction,
		Bounds canvasBounds)
	{
		return IsBoundsAreInsidePath(path, direction, canvasBounds)
			? new[]
			{
				new PixelCoordinates(canvasBounds.Left, canvasBounds.Top),
				new PixelCoordinates(canvasBounds.Right, canvasBounds.Top),
				new PixelCoordinates(canvasBounds.Right, canvasBounds.Bottom),
				new PixelCoordinates(canvasBounds.Left, canvasBounds.Bottom),
				new PixelCoordinates(canvasBounds.Left, canvasBounds.Top)
			}
			: Array.Empty<PixelCoordinates>();
	}

	private static bool IsBoundsAreInsidePath(IReadOnlyList<PixelCoordinates> path, Direction direction, Bounds canvasBounds)
	{
		// A path of two or fewer points encloses nothing.
		if (path.Count <= 2)
		{
			return false;
		}
		
		var boundsCenterPoint = new PixelCoordinates((canvasBounds.Right + canvasBounds.Left) / 2.0, (canvasBounds.Top + canvasBounds.Bottom) / 2.0);
		// The centre must lie on the inner side of every edge between consecutive points, so a
		// closing edge counts only if the path repeats its first point.
		for (var i = 0; i < path.Count - 1; i++)
		{
			var segment = new Line(path[i], path[i + 1]);
			if (!IsPointInsidePathSegment(direction, segment, boundsCenterPoint))
			{
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// Keeps the path order and skips invisible edges, so gaps appear where the outline leaves the
	/// canvas.
	/// </summary>
	private static List<Segment> CalculatePathSegmentsInsideBounds(IReadOnlyList<PixelCoordinates> originalPath, Bounds canvasBounds)
	{
		var originalPathInsideBounds = new List<Segment>();
		for (var i = 0; i < originalPath.Count - 1; i++)
		{
			var start = originalPath[i];
			var end = originalPath[i + 1];
			var (adjustedStart, adjustedEnd) = AdjustLine(start, end, canvasBounds);
			if (adjustedStart == null || adjustedEnd == null)
			{
				continue;
			}

			originalPathInsideBounds.Add(new Segment(adjustedStart.Value, adjustedEnd.Value));
		}

		return originalPathInsideBounds;
	}

	/// <summary>
	/// Chains the clipped segments into one polygon, inserting border corners wherever consecutive
	/// segments do not touch.
	/// </summary>
	private static IEnumerable<PixelCoordinates> JoinSegmentEndsWithBoundsBorders(
		IEnumerable<ISegment<PixelCoordinates>> segments, Direction direction, Bounds canvasBounds)
	{
		var path = new List<PixelCoordinates>();
		PixelCoordinates? lastPointAdded = null;
		foreach (var segment in segments)
		{
			// The first visible segment starts the polygon.
			if (lastPointAdded is null)
			{
				path.Add(segment.StartPoint);
				path.Add(segment.EndPoint);
				lastPointAdded = segment.EndPoint;
				continue;
			}

			// A segment that continues from the last point needs no border points.
			if (lastPointAdded == segment.StartPoint)
			{
				path.Add(segment.EndPoint);
				lastPointAdded = segment.EndPoint;
				continue;
			}
			
			// The points on either side of a gap were cut at the border, so the corners between
			// them are walked in winding direction.
			PointsOnBoundsConnectionService.AddBoundsCornersBetweenPoints(path, direction, lastPointAdded.Value, segment.StartPoint, canvasBounds);
			path.Add(segment.StartPoint);
			path.Add(segment.EndPoint);
			lastPointAdded = segment.EndPoint;
		}

		// An empty list, or a loop already back at its first point, is finished; the HasValue
		// check keeps First() from running on an empty path.
		if (!lastPointAdded.HasValue || lastPointAdded.Value == path.First())
		{
			return path;
		}
			
		// Otherwise the loop is closed by walking the border back to the first point.
		PointsOnBoundsConnectionService.AddBoundsCornersBetweenPoints(path, direction, lastPointAdded.Value, path.First(), canvasBounds);

		return path;
	}
}
