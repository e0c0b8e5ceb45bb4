using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

/// <summary>
/// Rendering model for a Fibonacci expansion: the A–B–C frame plus one horizontal line per level.
/// Only the frame and its dots can be selected, not the levels.
/// </summary>
public sealed class FibonacciExpansionRenderingModel : IFibonacciExpansionRenderingModel
{
    public FibonacciExpansionRenderingModel(string instanceId, IFibonacciExpansionFrameShape frameShape, IChartSymbolWrapper chartSymbolWrapper)
    {
        InstanceId = instanceId;
        FrameShape = frameShape;
        ChartSymbolWrapper = chartSymbolWrapper;
    }

    /// <summary>
    /// Joins the frame's bounds with those of each visible level line.
    /// </summary>
    private Bounds Boundary
    {
        get
        {
            Bounds boundary = FrameShape.Boundary;
            foreach (ILevelRenderingModel level in Levels)
            {
                if (level.IsVisible)
                    boundary = boundary.Join(level.LineShape.Boundary);
            }

            return boundary;
        }
    }

    public ThreePointsPlacementState PlacementState { get; set; } = ThreePointsPlacementState.Finished;
    public string InstanceId { get; }
    public bool IsLocked { get; set; }
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciExpansion;
    public Bounds RenderingBounds => Boundary;
    public Bounds TapBounds => Boundary;
    public IFibonacciExpansionFrameShape FrameShape { get; }
    public IChartSymbolWrapper ChartSymbolWrapper { get; }
    public ILevelRenderingModel[] Levels { get; set; } = [];
    public int OpacityPercent { get; set; }

    /// <summary>
    /// Clears every selection first, so at most one shape is selected afterwards. Any other
    /// selection type leaves nothing selected, and an unknown value throws.
    /// </summary>
    public void Select(SelectedShape selectedShape)
    {
        Deselect();

        if (selectedShape is not SelectedFibonacciExpansion selectedFibonacciExpansion)
            return;

        SelectedShape = selectedFibonacciExpansion.Value switch
        {
            FibonacciExpansionSelectedShape.A => FrameShape.ADotShape,
            FibonacciExpansionSelectedShape.B => FrameShape.BDotShape,
            FibonacciExpansionSelectedShape.C => FrameShape.CDotShape,
            FibonacciExpansionSelectedShape.Frame => FrameShape,
            _ => throw new ArgumentOutOfRangeException()
        };
        SelectedShape.IsSelected = true;
    }

    public IShape? SelectedShape { get; private set; }

    private void Deselect()
    {
        SelectedShape = null;
        FrameShape.IsSelected = false;
        FrameShape.ADotShape.IsSelected = false;
        FrameShape.BDotShape.IsSelected = false;
        FrameShape.CDotShape.IsSelected = false;
    }
}
