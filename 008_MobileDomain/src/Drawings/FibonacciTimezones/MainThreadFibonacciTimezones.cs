/*
 * Main-thread model of placed Fibonacci timezones over their JSON drawing, using common line
 * parameters. The two anchors wrap the JSON's first two points, and Rotate recomputes both
 * together before copying the new coordinates in.
 */
using Core.Tools.Extensions;

using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.FibonacciTimezones;

public class MainThreadFibonacciTimezones(
	FibonacciTimezonesDrawingJson drawingJson,
	string originalDrawingId)
	: MainThreadDrawingWithOpacityAndLevels<
		  FibonacciTimezonesDrawingJson,
		  CommonLineDrawingParametersJson,
		  Drawing2PointsJson>(drawingJson, originalDrawingId),
	  IMainThreadFibonacciTimezones
{
	public IPoint StartPoint { get; } = new PointWithJson(drawingJson.Points.NotNull().PointA.NotNull());
	public IPoint EndPoint { get; } = new PointWithJson(drawingJson.Points.NotNull().PointB.NotNull());

	public void Rotate(RotationDirection rotationDirection)
	{
		var (newStartPoint, newEndPoint) = rotationDirection.Rotate(StartPoint, EndPoint);

		StartPoint.DateTime = newStartPoint.DateTime;
		StartPoint.Price = newStartPoint.Price;
		EndPoint.DateTime = newEndPoint.DateTime;
		EndPoint.Price = newEndPoint.Price;

		// Raised once, after both anchors hold their new values, so listeners never see a
		// half-moved pair.
		RaisePointsUpdatedFromMainThread();
	}

	public override DrawingType DrawingType => DrawingType.FibonacciTimezones;
}
