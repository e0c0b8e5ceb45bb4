/*
 * Rendering model of a Fibonacci arc, built on the shared Fibonacci base with the FibonacciArc
 * drawing type. It starts with no levels. Its boundary is the pivot line's bounds joined with the
 * arc of the largest percentage. Selection reads the value only from a SelectedFibonacciArc.
 */
using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

public sealed class FibonacciArcRenderingModel : FibonacciRenderingModelBase, IFibonacciArcRenderingModel
{
	public FibonacciArcRenderingModel(string instanceId, IThreePointsLineModel pivotLineModel)
		: base(instanceId, pivotLineModel, UIThreadDrawingType.FibonacciArc)
	{
		Levels = [];
	}

	protected override Bounds Boundary
	{
		get
		{
			// Finds the level with the largest percentage, the outermost arc. On equal percentages
			// the first one is kept.
			IArcRenderingModel? candidate = null;
			foreach (IArcRenderingModel level in Levels)
			{
				if (candidate == null || level.Percentage > candidate.Percentage)
					candidate = level;
			}

			Bounds boundary = PivotLineModel.LineShape.Boundary;
			// With no levels, the boundary is just the pivot line.
			if (candidate != null)
				boundary = boundary.Join(candidate.ArcShape.Boundary);

			return boundary;
		}
	}

	public IArcRenderingModel[] Levels { get; set; }

	/// <summary>
	/// Any other selection type gives null through the as-cast.
	/// </summary>
	protected override BeamSelectedShape? SelectedValue(SelectedShape selectedShape) =>
		(selectedShape as SelectedFibonacciArc)?.Value;
}
