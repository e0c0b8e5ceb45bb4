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
public sealed class FibonacciFanRenderingModel : IFibonacciFanRenderingModel, IFibonacciPivotRenderingModel
{
	public FibonacciFanRenderingModel(string instanceId, IThreePointsLineModel pivotLineModel)
	{
		InstanceId = instanceId;
		PivotLineModel = pivotLineModel;
		PlacementState = TwoPointsPlacementState.Finished;
		PriceLevels = [];
		TimeLevels = [];
	}

	/// <summary>
	/// Joins the pivot line's bounds with those of each visible fan line.
	/// </summary>
	private Bounds Boundary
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

	public TwoPointsPlacementState PlacementState { get; set; }
	public string InstanceId { get; }
	public bool IsLocked { get; set; }
	public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciFan;
	public Bounds RenderingBounds => Boundary;
	public Bounds TapBounds => Boundary;
	public IThreePointsLineModel PivotLineModel { get; }
	public ILevelRenderingModel[] PriceLevels { get; set; }
	public ILevelRenderingModel[] TimeLevels { get; set; }
	public int OpacityPercent { get; set; }

	/// <summary>
	/// Clears every selection first, so at most one shape is selected afterwards. Any other
	/// selection type leaves nothing selected, and an unknown beam value throws.
	/// </summary>
	public void Select(SelectedShape selectedShape)
	{
		Deselect();

		if (selectedShape is SelectedFibonacciFan selectedFibonacciFan)
		{
			switch (selectedFibonacciFan.Value)
			{
				case BeamSelectedShape.StartMarker:
					PivotLineModel.StartMarkerShape.IsSelected = true;
					SelectedShape = PivotLineModel.StartMarkerShape;
					break;
				case BeamSelectedShape.MiddleMarker:
					PivotLineModel.MiddleMarkerShape.IsSelected = true;
					SelectedShape = PivotLineModel.MiddleMarkerShape;
					break;
				case BeamSelectedShape.EndMarker:
					PivotLineModel.EndMarkerShape.IsSelected = true;
					SelectedShape = PivotLineModel.EndMarkerShape;
					break;
				case BeamSelectedShape.Line:
					PivotLineModel.LineShape.IsSelected = true;
					SelectedShape = PivotLineModel.LineShape;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}

	public IShape? SelectedShape { get; private set; }

	private void Deselect()
	{
		SelectedShape = null;
		PivotLineModel.LineShape.IsSelected = false;
		PivotLineModel.StartMarkerShape.IsSelected = false;
		PivotLineModel.MiddleMarkerShape.IsSelected = false;
		PivotLineModel.EndMarkerShape.IsSelected = false;
	}
}
