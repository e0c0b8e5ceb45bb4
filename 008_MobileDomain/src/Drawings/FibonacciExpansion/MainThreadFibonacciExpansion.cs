/*
 * A live Fibonacci expansion drawing with three points, A, B and C, each wrapped from the matching
 * point in the JSON, which must carry all three. ShowPrices maps to the parameters' DisplayPrices
 * flag and raises a settings change only when the value differs. Unlike the arc, it has no Rotate.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciExpansion;

public sealed class MainThreadFibonacciExpansion
	: MainThreadDrawingWithOpacityAndLevels<FibonacciExpansionDrawingJson, FibonacciDrawingParametersJson, Drawing3PointsJson>,
		IMainThreadFibonacciExpansion,
		IShowPrices
{
	public MainThreadFibonacciExpansion(FibonacciExpansionDrawingJson drawingJson, string? originalDrawingId)
		: base(drawingJson, originalDrawingId)
	{
		APoint = new PointWithJson(drawingJson.Points
			.NotNull()
			.PointA
			.NotNull());
		BPoint = new PointWithJson(drawingJson.Points
			.NotNull()
			.PointB
			.NotNull());
		CPoint = new PointWithJson(drawingJson.Points
			.NotNull()
			.PointC
			.NotNull());
	}

	public IPoint CPoint { get; }

	public IPoint APoint { get; }

	public IPoint BPoint { get; }

	public bool ShowPrices
	{
		get => Parameters.DisplayPrices;
		set
		{
			if (Parameters.DisplayPrices == value)
				return;

			Parameters.DisplayPrices = value;

			RaiseSettingsChanged();
		}
	}
}
