using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;

/// <summary>
/// Rendering model for a Fibonacci retracement: the three-point pivot line plus one horizontal line
/// per level. Only parts of the pivot line can be selected, not the levels.
/// </summary>
public sealed class FibonacciRetracementRenderingModel : FibonacciRenderingModelBase, IFibonacciRetracementRenderingModel
{
	public FibonacciRetracementRenderingModel(string instanceId, IThreePointsLineModel pivotLineModel, IChartSymbolWrapper chartSymbolWrapper)
		: base(instanceId, pivotLineModel, UIThreadDrawingType.FibonacciRetracement)
	{
		ChartSymbolWrapper = chartSymbolWrapper;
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
			foreach (ILevelRenderingModel level in Levels)
			{
				if (level.IsVisible)
					boundary = boundary.Join(level.LineShape.Boundary);
			}

			return boundary;
		}
	}

	public IChartSymbolWrapper ChartSymbolWrapper { get; }
	public ILevelRenderingModel[] Levels { get; set; }
	public int OpacityPercent { get; set; }

	protected override BeamSelectedShape? SelectedValue(SelectedShape selectedShape) =>
		(selectedShape as SelectedFibonacciRetracement)?.Value;
}
