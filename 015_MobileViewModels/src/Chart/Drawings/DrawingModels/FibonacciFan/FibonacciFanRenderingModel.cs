using System;
using System.Linq;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;

/// <summary>
/// Rendering model for a Fibonacci fan: the three-point pivot line plus one fan line per price and
/// per time level. Only parts of the pivot line can be selected, not the fan lines.
/// </summary>
public sealed class FibonacciFanRenderingModel : FibonacciRenderingModelBase, IFibonacciFanRenderingModel
{
	public FibonacciFanRenderingModel(string instanceId, IThreePointsLineModel pivotLineModel)
		: base(instanceId, pivotLineModel, UIThreadDrawingType.FibonacciFan)
	{
		PriceLevels = [];
		TimeLevels = [];
	}

	/// <summary>
	/// Joins the pivot line's bounds with those of each visible fan line.
	/// </summary>
	protected override Bounds Boundary
	{
		get
		{
			Bounds boundary = PivotLineModel.LineShape.Boundary;
			foreach (ILevelRenderingModel level in PriceLevels.Concat(TimeLevels))
			{
				if (level.IsVisible)
					boundary = boundary.Join(level.LineShape.Boundary);
			}

			return boundary;
		}
	}

	public ILevelRenderingModel[] PriceLevels { get; set; }
	public ILevelRenderingModel[] TimeLevels { get; set; }
	public int OpacityPercent { get; set; }

	protected override BeamSelectedShape? SelectedValue(SelectedShape selectedShape) =>
		(selectedShape as SelectedFibonacciFan)?.Value;
}
