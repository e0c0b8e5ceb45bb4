/*
 * Classifies a point against a rectangle's border and gives the next corner along it.
 * GetPointPosition reports a corner, an edge or Outside within a small tolerance. GetNearestCorner
 * uses that result to step one edge round the rectangle in the given direction, and
 * PointsOnBoundsConnectionService repeats the step to walk the border.
 */
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Bounds = Mobile.ViewModels.Chart.Geometry.Bounds;

namespace Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

public static class PositionOnRectangleBoundsCalculator
{
	/// <summary>
	/// Clockwise order is top-left, top-right, bottom-right, bottom-left, and CounterClockwise is
	/// the reverse. A corner steps to the next corner, and an edge point steps to the corner ending
	/// that edge in the direction. An Outside point comes back unchanged.
	/// </summary>
	public static PixelCoordinates GetNearestCorner(PixelCoordinates point, Direction direction, Bounds canvasBounds)
	{
		var topLeft = new PixelCoordinates(canvasBounds.Left, canvasBounds.Top);
		var bottomLeft = new PixelCoordinates(canvasBounds.Left, canvasBounds.Bottom);
		var topRight = new PixelCoordinates(canvasBounds.Right, canvasBounds.Top);
		var bottomRight = new PixelCoordinates(canvasBounds.Right, canvasBounds.Bottom);
		
		return GetPointPosition(point, canvasBounds) switch
		{
			PositionOnBoundsRectangle.TopLeftCorner when direction == Direction.Clockwise => topRight,
			PositionOnBoundsRectangle.TopLeftCorner when direction == Direction.CounterClockwise => bottomLeft,
			PositionOnBoundsRectangle.TopRightCorner when direction == Direction.Clockwise => bottomRight,
			PositionOnBoundsRectangle.TopRightCorner when direction == Direction.CounterClockwise => topLeft,
			PositionOnBoundsRectangle.BottomRightCorner when direction == Direction.Clockwise => bottomLeft,
			PositionOnBoundsRectangle.BottomRightCorner when direction == Direction.CounterClockwise => topRight,
			PositionOnBoundsRectangle.BottomLeftCorner when direction == Direction.Clockwise => topLeft,
			PositionOnBoundsRectangle.BottomLeftCorner when direction == Direction.CounterClockwise => bottomRight,
			PositionOnBoundsRectangle.TopEdge when direction == Direction.Clockwise => topRight,
			PositionOnBoundsRectangle.TopEdge when direction == Direction.CounterClockwise => topLeft,
			PositionOnBoundsRectangle.RightEdge when direction == Direction.Clockwise => bottomRight,
			PositionOnBoundsRectangle.RightEdge when direction == Direction.CounterClockwise => topRight,
			PositionOnBoundsRectangle.BottomEdge when direction == Direction.Clockwise => bottomLeft,
			PositionOnBoundsRectangle.BottomEdge when direction == Direction.CounterClockwise => bottomRight,
			PositionOnBoundsRectangle.LeftEdge when direction == Direction.Clockwise => topLeft,
			PositionOnBoundsRectangle.LeftEdge when direction == Direction.CounterClockwise => bottomLeft,
			_ => point
		};
	}

	public static PositionOnBoundsRectangle GetPointPosition(PixelCoordinates point, Bounds bounds)
	{
		// The distances are measured to the four border lines, not to the spans of the edges.
		var distanceToLeft = Math.Abs(point.X - bounds.Left);
		var distanceToRight = Math.Abs(point.X - bounds.Right);
		var distanceToTop = Math.Abs(point.Y - bounds.Top);
		var distanceToBottom = Math.Abs(point.Y - bounds.Bottom);

		// A coordinate within 0.0001 of a border line counts as lying on it, which absorbs
		// floating-point error from clipping.
		const double eps = 0.0001;
		if (distanceToLeft > eps && distanceToRight > eps && distanceToTop > eps && distanceToBottom > eps)
		{
			return PositionOnBoundsRectangle.Outside;
		}

		// Top is checked before bottom, and corners before edges, so a point near two lines is
		// reported as the corner.
		if (distanceToTop <= eps)
		{
			if (distanceToLeft <= eps)
			{
				return PositionOnBoundsRectangle.TopLeftCorner;
			}

			if (distanceToRight <= eps)
			{
				return PositionOnBoundsRectangle.TopRightCorner;
			}

			return PositionOnBoundsRectangle.TopEdge;
		}
		
		if (distanceToBottom <= eps)
		{
			if (distanceToLeft <= eps)
			{
				return PositionOnBoundsRectangle.BottomLeftCorner;
			}

			if (distanceToRight <= eps)
			{
				return PositionOnBoundsRectangle.BottomRightCorner;
			}

			return PositionOnBoundsRectangle.BottomEdge;
		}

		// Reaching here means left or right is within tolerance; e.g. bounds 0..100 and point
		// (100.00005, 40): right distance 0.00005 passes, top 40 and bottom 60 fail, giving
		// RightEdge.
		return distanceToRight <= eps ? PositionOnBoundsRectangle.RightEdge : PositionOnBoundsRectangle.LeftEdge;
	}
}
