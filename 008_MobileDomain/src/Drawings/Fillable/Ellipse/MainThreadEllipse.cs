/*
 * Placed ellipse on the main thread. Line and fill behavior come from the fillable base, and the
 * two corner points wrap the JSON drawing's PointA and PointB.
 */
using Core.Protobuf;
using Core.Tools.Extensions;

using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Fillable.Ellipse;

public sealed class MainThreadEllipse(
	EllipseDrawingJson drawingJson,
	string originalDrawingId)
	: MainThreadDrawingWithLinesAndFillBase<EllipseDrawingJson, FillableDrawingParametersJson>(
		  drawingJson,
		  originalDrawingId),
	  IMainThreadEllipse
{
	public IPoint TopLeftPoint { get; } = new PointWithJson(drawingJson.Points.NotNull().PointA.NotNull());
	public IPoint BottomRightPoint { get; } = new PointWithJson(drawingJson.Points.NotNull().PointB.NotNull());
}
