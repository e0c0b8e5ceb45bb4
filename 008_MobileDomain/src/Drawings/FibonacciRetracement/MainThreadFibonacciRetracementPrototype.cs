/*
 * Carries a Fibonacci retracement's style and levels through the shared prototype base before any
 * JSON drawing exists; its anchors are plain points.
 */
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.FibonacciRetracement;

public sealed class MainThreadFibonacciRetracementPrototype(
	string symbolName,
	string instanceId,
	MagnetType magnetType,
	Core.Tools.System.Argb argb,
	int opacity,
	int lineWidth,
	int lineDash,
	IDrawingLevel[] levels)
	: DrawingWithOpacityAndLevelsPrototypeBase(
		  symbolName,
		  instanceId,
		  magnetType,
		  argb,
		  opacity,
		  lineWidth,
		  lineDash,
		  levels),
	  IMainThreadFibonacciRetracement
{
	public override DrawingType DrawingType => DrawingType.FibonacciRetracement;

	/// <summary>
	/// Unlike the placed drawing, setting this raises no settings-changed event.
	/// </summary>
	public bool ShowPrices { get; set; }

	public IPoint StartPoint { get; } = new Point();
	public IPoint EndPoint { get; } = new Point();

	/// <summary>
	/// Left empty, so rotating a prototype changes nothing.
	/// </summary>
	public void Rotate(RotationDirection rotationDirection)
	{
	}
}
