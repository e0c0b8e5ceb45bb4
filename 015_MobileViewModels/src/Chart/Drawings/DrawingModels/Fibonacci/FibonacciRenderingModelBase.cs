using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

/// <summary>
/// What the Fibonacci retracement, time zones, fan and arc rendering models share: the three-point
/// pivot line, its placement state and its selection. Only parts of the pivot line can be selected,
/// not the levels.
/// </summary>
public abstract class FibonacciRenderingModelBase : IFibonacciPivotRenderingModel
{
	protected FibonacciRenderingModelBase(string instanceId, IThreePointsLineModel pivotLineModel,
		UIThreadDrawingType drawingType)
	{
		InstanceId = instanceId;
		PivotLineModel = pivotLineModel;
		DrawingType = drawingType;
		PlacementState = TwoPointsPlacementState.Finished;
	}

	protected abstract Bounds Boundary { get; }

	public TwoPointsPlacementState PlacementState { get; set; }
	public string InstanceId { get; }
	public bool IsLocked { get; set; }
	public UIThreadDrawingType DrawingType { get; }
	public Bounds RenderingBounds => Boundary;
	public Bounds TapBounds => Boundary;
	public IThreePointsLineModel PivotLineModel { get; }

	/// <summary>
	/// Clears every selection first, so at most one shape is selected afterwards. Any other
	/// selection type leaves nothing selected, and an unknown beam value throws.
	/// </summary>
	public void Select(SelectedShape selectedShape)
	{
		Deselect();

		if (SelectedValue(selectedShape) is { } value)
		{
			switch (value)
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

	/// <summary>
	/// The pivot line part that the drawing's own selection type names, or null for any other type.
	/// </summary>
	protected abstract BeamSelectedShape? SelectedValue(SelectedShape selectedShape);
}
