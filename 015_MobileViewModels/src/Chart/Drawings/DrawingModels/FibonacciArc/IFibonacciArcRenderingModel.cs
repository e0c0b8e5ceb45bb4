/*
 * Rendering model of a Fibonacci arc built on the pivot model. The arcs are a replaceable array of
 * IArcRenderingModel, alongside the instance id, lock flag, drawing type, rendering and tap
 * bounds, and selection. SelectedShape may be null.
 */
using Mobile.ViewModels.Extensions;
using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

public interface IFibonacciArcRenderingModel : IFibonacciPivotRenderingModel
{
	string InstanceId { get; }
	bool IsLocked { get; set; }
	UIThreadDrawingType DrawingType { get; }
	Bounds RenderingBounds { get; }
	Bounds TapBounds { get; }
	IArcRenderingModel[] Levels { get; set; }
	void Select(SelectedShape selectedShape);
	IShape? SelectedShape { get; }
}
