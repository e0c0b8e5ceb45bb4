/*
 * Holds the pixel geometry of a horizontal line: a LineShape from left to right at one y, and a
 * CentralDot at the line's horizontal midpoint. Both coordinate setters, UpdateCoordinates and
 * UpdateY, end in UpdateCenter, so the dot stays on the line after either call. Rendering and tap
 * bounds are both the line's boundary. Selection can only mark the central dot.
 */
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;

public sealed class HorizontalLineRenderingModel : IHorizontalLineRenderingModel
{
    public HorizontalLineRenderingModel(string instanceId, double y, double left, double right, IIsLineTappedService isLineTappedService)
    {
        InstanceId = instanceId;
        // Both shapes are created with vertical-only movement, matching a line that keeps one y
        // along its length.
        LineShape = new LineShape(isLineTappedService, ShapeMovingInteractionKind.MoveVertically);
        CentralDot = new DotShape(ShapeMovingInteractionKind.MoveVertically, AnchorKind.OnlyVerticalOnlyText);
        UpdateCoordinates(left, right, y);
    }

    public OnePointPlacementState PlacementState { get; set; } = OnePointPlacementState.Finished;

    private Bounds Boundary => LineShape.Boundary;

    public string InstanceId { get; }
    public bool IsLocked { get; set; }
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.HorizontalLine;
    public Bounds RenderingBounds => Boundary;
    public Bounds TapBounds => Boundary;

    public IDotShape CentralDot { get; }
    public ILineShape LineShape { get; }

    /// <summary>
    /// For example, left 0, right 400 and y 120 give a line from (0,120) to (400,120) with the dot
    /// at (200,120).
    /// </summary>
    public void UpdateCoordinates(double left, double right, double y)
    {
        LineShape.StartPixelCoordinates = new(left, y);
        LineShape.EndPixelCoordinates = new(right, y);
        UpdateCenter();
    }

    /// <summary>
    /// Keeps the existing X ends and moves both endpoints to the new y.
    /// </summary>
    public void UpdateY(double newY)
    {
        var startX = LineShape.StartPixelCoordinates.X;
        var endX = LineShape.EndPixelCoordinates.X;
        LineShape.StartPixelCoordinates = new(startX, newY);
        LineShape.EndPixelCoordinates = new(endX, newY);
        UpdateCenter();
    }

    public void Select(SelectedShape selectedShape)
    {
        // Clearing first means a selection of any other type leaves nothing selected rather than
        // keeping an old choice.
        Deselect();

        if (selectedShape is SelectedHorizontalLine)
        {
            CentralDot.IsSelected = true;
            SelectedShape = CentralDot;
        }
    }

    public IShape? SelectedShape { get; private set; }

    private void UpdateCenter()
    {
        var startX = LineShape.StartPixelCoordinates.X;
        var endX = LineShape.EndPixelCoordinates.X;
        var x = (startX + endX) / 2;

        // The start's y is used because both endpoints are always set to the same y here.
        var y = LineShape.StartPixelCoordinates.Y;
        CentralDot.PixelCoordinates = new(x, y);
    }

    private void Deselect()
    {
        SelectedShape = null;
        CentralDot.IsSelected = false;
    }
}
