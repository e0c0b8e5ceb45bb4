/*
 * Placed rectangle on the main thread. Fill and line behavior come from the fillable base, and the
 * top-left and bottom-right points wrap the JSON drawing's PointA and PointB.
 */
using Core.Protobuf;
using Core.Tools.Extensions;

using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Fillable.Rectangle;

public sealed class MainThreadRectangle(
	RectangleDrawingJson drawingJson,
	string originalDrawingId)
	: MainThreadDrawingWithLinesAndFillBase<RectangleDrawingJson, FillableDrawingParametersJson>(
		  drawingJson,
		  originalDrawingId),
	  IMainThreadRectangle
{
	public IPoint TopLeftPoint { get; } = new PointWithJson(drawingJson.Points.NotNull().PointA.NotNull());
	public IPoint BottomRightPoint { get; } = new PointWithJson(drawingJson.Points.NotNull().PointB.NotNull());
}
