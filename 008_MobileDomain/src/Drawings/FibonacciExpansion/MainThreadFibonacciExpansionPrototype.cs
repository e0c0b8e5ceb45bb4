/*
 * A prototype for new Fibonacci expansions, with three fresh unbound points and a ShowPrices flag
 * that starts false and raises nothing when set. Like the arc prototype's, its constructor takes
 * opacity before line width and dash.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.FibonacciExpansion;

public sealed class MainThreadFibonacciExpansionPrototype
	: DrawingWithOpacityAndLevelsPrototypeBase,
		IMainThreadFibonacciExpansion
{
	public MainThreadFibonacciExpansionPrototype(string symbolName,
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
		APoint = new Point();
		BPoint = new Point();
		CPoint = new Point();
	}

	public override DrawingType DrawingType => DrawingType.FibonacciExpansion;
	
	public bool ShowPrices { get; set; }
	
	public IPoint APoint { get; }
	
	public IPoint BPoint { get; }
	
	public IPoint CPoint { get; }
}
