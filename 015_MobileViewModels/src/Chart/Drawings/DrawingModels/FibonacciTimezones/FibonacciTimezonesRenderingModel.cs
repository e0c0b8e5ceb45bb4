using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

/// <summary>
/// Rendering model for Fibonacci time zones: the three-point pivot line plus one vertical line per
/// level. Only parts of the pivot line can be selected, not the levels.
/// </summary>
public sealed class FibonacciTimezonesRenderingModel : FibonacciRenderingModelBase, IFibonacciTimezonesRenderingModel
{
	public FibonacciTimezonesRenderingModel(string instanceId, IThreePointsLineModel pivotLineModel)
		: base(instanceId, pivotLineModel, UIThreadDrawingType.FibonacciTimezones)
	{
		Levels = [];
	}

	/// <summary>
	/// Joins the pivot line's bounds with those of each visible level line.
	/// </summary>
	protected override Bounds Boundary
	{
		get
		{
			Bounds boundary = PivotLineModel.LineShape.Boundary;
			foreach (IFibonacciTimezonesLevelRenderingModel level in Levels)
			{
				if (level.IsVisible)
					boundary = boundary.Join(level.LineShape.Boundary);
			}

			return boundary;
		}
	}

	public IFibonacciTimezonesLevelRenderingModel[] Levels { get; set; }
	public int OpacityPercent { get; set; }

	protected override BeamSelectedShape? SelectedValue(SelectedShape selectedShape) =>
		(selectedShape as SelectedFibonacciTimezones)?.Value;
}
