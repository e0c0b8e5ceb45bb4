/*
 * Placed triangle on the main thread. Fill and line behavior come from the fillable base, and the
 * three vertices wrap the JSON drawing's PointA, PointB and PointC.
 */
using Core.Protobuf;
using Core.Tools.Extensions;

using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Fillable.Triangle;

public sealed class MainThreadTriangle(
	TriangleDrawingJson drawingJson,
	string originalDrawingId)
	: MainThreadDrawingWithLinesAndFillBase<TriangleDrawingJson, FillableDrawingParametersJson>(
		  drawingJson,
		  originalDrawingId),
	  IMainThreadTriangle
{
	public IPoint PointA { get; } = new PointWithJson(drawingJson.Points.NotNull().PointA.NotNull());
	public IPoint PointB { get; } = new PointWithJson(drawingJson.Points.NotNull().PointB.NotNull());
	public IPoint PointC { get; } = new PointWithJson(drawingJson.Points.NotNull().PointC.NotNull());
}
