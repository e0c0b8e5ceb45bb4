/*
 * Holds a Fibonacci timezones drawing's style and levels through the shared prototype base before
 * it exists as JSON; its anchors are plain points.
 */
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.FibonacciTimezones;

public sealed class MainThreadFibonacciTimezonesPrototype(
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
	  IMainThreadFibonacciTimezones
{
	public override DrawingType DrawingType => DrawingType.FibonacciTimezones;

	public IPoint StartPoint { get; } = new Point();
	public IPoint EndPoint { get; } = new Point();

	/// <summary>
	/// Empty: a prototype has no placed points to rotate.
	/// </summary>
	public void Rotate(RotationDirection rotationDirection)
	{
	}
}
