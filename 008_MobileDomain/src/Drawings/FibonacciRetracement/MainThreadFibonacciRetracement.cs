/*
 * Main-thread model of a placed Fibonacci retracement, built over its JSON drawing. The two
 * anchors wrap the JSON's first two points, ShowPrices reads and writes the price-display
 * parameter, and Rotate moves both anchors together before announcing the point change.
 */
using Core.Tools.Extensions;

using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.FibonacciRetracement;

public class MainThreadFibonacciRetracement(
	FibonacciRetracementDrawingJson drawingJson,
	string originalDrawingId)
	: MainThreadDrawingWithOpacityAndLevels<
		  FibonacciRetracementDrawingJson,
		  FibonacciDrawingParametersJson,
		  Drawing2PointsJson>(drawingJson, originalDrawingId),
	  IMainThreadFibonacciRetracement
{
	public IPoint StartPoint { get; } = new PointWithJson(drawingJson.Points.NotNull().PointA.NotNull());
	public IPoint EndPoint { get; } = new PointWithJson(drawingJson.Points.NotNull().PointB.NotNull());

	public bool ShowPrices
	{
		get => Parameters.DisplayPrices;
		set
		{
			// Skipping equal values keeps a settings-changed event from firing when nothing
			// changed.
			if (Parameters.DisplayPrices == value)
			{
				return;
			}

			Parameters.DisplayPrices = value;
			RaiseSettingsChanged();
		}
	}

	public void Rotate(RotationDirection rotationDirection)
	{
		// Both new points are computed from the current pair before either is overwritten; the
		// anchors are get-only, so the coordinates are copied into them.
		var (newStartPoint, newEndPoint) = rotationDirection.Rotate(StartPoint, EndPoint);

		StartPoint.DateTime = newStartPoint.DateTime;
		StartPoint.Price = newStartPoint.Price;
		EndPoint.DateTime = newEndPoint.DateTime;
		EndPoint.Price = newEndPoint.Price;

		RaisePointsUpdatedFromMainThread();
	}

	public override DrawingType DrawingType => DrawingType.FibonacciRetracement;
}
