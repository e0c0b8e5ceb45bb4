using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

/// <summary>
/// Rendering model for a Fibonacci arc: the three-point pivot line plus one arc per level. Only
/// parts of the pivot line can be selected, not the arcs.
/// </summary>
public sealed class FibonacciArcRenderingModel : IFibonacciArcRenderingModel
{
	public FibonacciArcRenderingModel(string instanceId, IThreePointsLineModel pivotLineModel)
	{
		InstanceId = instanceId;
		PivotLineModel = pivotLineModel;
		PlacementState = TwoPointsPlacementState.Finished;
		Levels = [];
	}

	/// <summary>
	/// Joins the pivot line's bounds with the bounds of the arc that has the highest percentage. On
	/// a tie the first such arc is kept. With no levels, only the pivot line's bounds are returned.
	/// </summary>
	private Bounds Boundary
	{
		get
		{
			IArcRenderingModel? candidate = null;
			foreach (IArcRenderingModel level in Levels)
			{
				if (candidate == null || level.Percentage > candidate.Percentage)
					candidate = level;
			}

			Bounds boundary = PivotLineModel.LineShape.Boundary;
			if (candidate != null)
				boundary = boundary.Join(candidate.ArcShape.Boundary);

			return boundary;
		}
	}

	public TwoPointsPlacementState PlacementState { get; set; }
	public string InstanceId { get; }
	public bool IsLocked { get; set; }
	public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciArc;
	public Bounds RenderingBounds => Boundary;
	public Bounds TapBounds => Boundary;
	public IThreePointsLineModel PivotLineModel { get; }
	public IArcRenderingModel[] Levels { get; set; }

	/// <summary>
	/// Clears every selection first, so at most one shape is selected afterwards. Any other
	/// selection type leaves nothing selected, and an unknown beam value throws.
	/// </summary>
	public void Select(SelectedShape selectedShape)
	{
		Deselect();

		if (selectedShape is SelectedFibonacciArc selectedFibonacciArc)
		{
			switch (selectedFibonacciArc.Value)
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
