/*
 * Triangle prototype that carries line and fill settings before placement, with three plain vertex
 * points.
 */
using Core.Tools.System;

using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Fillable.Triangle;

/// <summary>
/// Opacity arrives before lineWidth but is forwarded after lineDash, matching the base's parameter
/// order.
/// </summary>
public sealed class MainThreadTrianglePrototype(
	string symbolName,
	string instanceId,
	MagnetType magnetType,
	Argb argb,
	int opacity,
	int lineWidth,
	int lineDash,
	Argb fillArgb,
	int fillOpacityPercent)
	: MainThreadDrawingWithLinesAndFillPrototypeBase(
		  symbolName,
		  instanceId,
		  magnetType,
		  argb,
		  lineWidth,
		  lineDash,
		  opacity,
		  fillArgb,
		  fillOpacityPercent),
	  IMainThreadTriangle
{
	public override DrawingType DrawingType => DrawingType.Triangle;

	public IPoint PointA { get; } = new Point();
	public IPoint PointB { get; } = new Point();
	public IPoint PointC { get; } = new Point();
}
