/*
 * A live Fibonacci arc drawing built over its JSON, with two points and the common line
 * parameters; opacity and levels come from the base class. Rotate copies the rotated coordinates
 * into the existing start and end points and raises one points update after both are set, the same
 * steps the beams and the channel use.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciArc;

public class MainThreadFibonacciArc
	: MainThreadDrawingWithOpacityAndLevels<FibonacciArcDrawingJson, CommonLineDrawingParametersJson, Drawing2PointsJson>,
		IMainThreadFibonacciArc,
		IRotatable
{

	public MainThreadFibonacciArc(FibonacciArcDrawingJson drawingJson, string? originalDrawingId)
		: base(drawingJson, originalDrawingId)
	{
		// Both points must be present in the JSON's Points.
		StartPoint = new PointWithJson(drawingJson.Points.NotNull().PointA.NotNull());
		EndPoint = new PointWithJson(drawingJson.Points.NotNull().PointB.NotNull());
	}

	public IPoint StartPoint { get; }

	public IPoint EndPoint { get; }

	public void Rotate(RotationDirection rotationDirection)
	{
		(var startPoint, var endPoint) = rotationDirection.Rotate(StartPoint, EndPoint);

		StartPoint.DateTime = startPoint.DateTime;
		StartPoint.Price = startPoint.Price;

		EndPoint.DateTime= endPoint.DateTime;
		EndPoint.Price = endPoint.Price;

		RaisePointsUpdatedFromMainThread();
	}

	public override DrawingType DrawingType => DrawingType.FibonacciArc;
}
