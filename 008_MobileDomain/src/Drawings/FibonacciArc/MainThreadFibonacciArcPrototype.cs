/*
 * A prototype for new Fibonacci arcs, with fresh unbound points and a Rotate that does nothing.
 * Its constructor takes opacity before line width and dash, unlike the beam prototypes, which take
 * opacity last.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.FibonacciArc;

public sealed class MainThreadFibonacciArcPrototype
	: DrawingWithOpacityAndLevelsPrototypeBase,
		IMainThreadFibonacciArc
{
	public MainThreadFibonacciArcPrototype(string symbolName,
		string instanceId,
		MagnetType magnetType,
		Argb argb,
		int opacity,
		int lineWidth,
		int lineDash,
		IDrawingLevel[] levels)
		: base(symbolName,
			instanceId,
			magnetType,
			argb,
			opacity,
			lineWidth,
			lineDash,
			levels)
	{
		StartPoint = new Point();
		EndPoint = new Point();
	}

	public override DrawingType DrawingType => DrawingType.FibonacciArc;

	public IPoint StartPoint { get; }

	public IPoint EndPoint { get; }

	public void Rotate(RotationDirection rotationDirection)
	{
		// Do nothing
	}
}
