/*
 * Ellipse prototype that carries line and fill settings before the drawing is placed, with plain
 * corner points.
 */
using Core.Tools.System;

using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Fillable.Ellipse;

/// <summary>
/// The constructor takes opacity before lineWidth, but the base expects it after lineDash, so the
/// arguments are reordered when passed on.
/// </summary>
public sealed class MainThreadEllipsePrototype(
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
	  IMainThreadEllipse
{
	public override DrawingType DrawingType => DrawingType.Ellipse;

	public IPoint TopLeftPoint { get; } = new Point();
	public IPoint BottomRightPoint { get; } = new Point();
}
