/*
 * Fills the stretch of canvas border between two points that lie on it. Starting at startPoint, it
 * appends the corners that PositionOnRectangleBoundsCalculator gives in the chosen direction. It
 * stops when SegmentMath places endPoint on the stretch from the current point to the next corner,
 * then appends endPoint.
 */
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Bounds = Mobile.ViewModels.Chart.Geometry.Bounds;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

public static class PointsOnBoundsConnectionService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("PointsOnBoundsConnectionService");

	public static void AddBoundsCornersBetweenPoints(
		ICollection<PixelCoordinates> path, Direction direction, PixelCoordinates startPoint, PixelCoordinates endPoint, Bounds canvasBounds)
	{
		var currentPoint = startPoint;
		
		// A point off the border adds nothing and only logs a warning, since corners are stepped
		// only from border positions.
		if (PositionOnRectangleBoundsCalculator.GetPointPosition(startPoint, canvasBounds) == PositionOnBoundsRectangle.Outside)
		{
			_logger.Warn($"Start point is outside rectangle bounds, start point = ({startPoint.X}, {startPoint.Y}), bounds = {canvasBounds.Left}, {canvasBounds.Top}, {canvasBounds.Right}, {canvasBounds.Bottom}");
			return;
		}
		
		if (PositionOnRectangleBoundsCalculator.GetPointPosition(endPoint, canvasBounds) == PositionOnBoundsRectangle.Outside)
		{
			_logger.Warn($"End point is outside rectangle bounds, end point = ({endPoint.X}, {endPoint.Y}), bounds = {canvasBounds.Left}, {canvasBounds.Top}, {canvasBounds.Right}, {canvasBounds.Bottom}");
			return;
		}

		var nearestCorner = PositionOnRectangleBoundsCalculator.GetNearestCorner(currentPoint, direction, canvasBounds);
		// E.g. bounds 0..100, Clockwise, start (50,0), end (100,50): topRight (100,0) is added,
		// and then the stretch from it to bottomRight holds (100,50), so the loop ends.
		while (!SegmentMath.DoesPointBelongToVector(new Segment(currentPoint, nearestCorner), endPoint))
		{
			path.Add(nearestCorner);
			currentPoint = nearestCorner;
			nearestCorner = PositionOnRectangleBoundsCalculator.GetNearestCorner(currentPoint, direction, canvasBounds);
		}

		path.Add(endPoint);
	}
}
