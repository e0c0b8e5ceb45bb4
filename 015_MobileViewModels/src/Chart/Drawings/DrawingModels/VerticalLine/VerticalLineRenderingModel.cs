/*
 * Holds the on-screen state of a vertical line drawing: a line shape and a dot, both made to move
 * only horizontally. The constructor and UpdateCoordinates set both ends from a given x and
 * vertical span, while UpdateX shifts x and keeps the span the ends already have. Both methods end
 * with UpdateCenter, so the dot is placed only after the line. The rendering and tap bounds both
 * come from the line's boundary.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;

/// <summary>
/// Both line ends always share one x, so the line stays vertical. The central dot tracks the
/// line's midpoint.
/// </summary>
public sealed class VerticalLineRenderingModel : IVerticalLineRenderingModel
{
    public VerticalLineRenderingModel(string instanceId, double x, double top, double bottom, IIsLineTappedService isLineTappedService)
    {
        InstanceId = instanceId;
        LineShape = new LineShape(isLineTappedService, ShapeMovingInteractionKind.MoveHorizontally);
        CentralDot = new DotShape(ShapeMovingInteractionKind.MoveHorizontally);
        // Reusing UpdateCoordinates puts the dot at the midpoint from the start: for example, x
        // 100, top 0 and bottom 800 give a dot at (100, 400).
        UpdateCoordinates(x, top, bottom);
    }

    public OnePointPlacementState PlacementState { get; set; } = OnePointPlacementState.Finished;

    private Bounds Boundary => LineShape.Boundary;

    public string InstanceId { get; }
    public bool IsLocked { get; set; }
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.VerticalLine;
    /// <summary>
    /// The boundary is read on each access, so both bounds follow moves without a separate update.
    /// </summary>
    public Bounds RenderingBounds => Boundary;
    public Bounds TapBounds => Boundary;

    public IDotShape CentralDot { get; }
    public ILineShape LineShape { get; }

    public void UpdateCoordinates(double x, double top, double bottom)
    {
        LineShape.StartPixelCoordinates = new(x, top);
        LineShape.EndPixelCoordinates = new(x, bottom);
        UpdateCenter();
    }

    /// <summary>
    /// Keeps the current Y extents; only the position in time changes.
    /// </summary>
    public void UpdateX(double newX)
    {
        var startY = LineShape.StartPixelCoordinates.Y;
        var endY = LineShape.EndPixelCoordinates.Y;
        LineShape.StartPixelCoordinates = new(newX, startY);
        LineShape.EndPixelCoordinates = new(newX, endY);
        UpdateCenter();
    }

    /// <summary>
    /// Only a vertical-line selection selects the dot; any other kind leaves nothing selected.
    /// </summary>
    public void Select(SelectedShape selectedShape)
    {
        Deselect();

        if (selectedShape is SelectedVerticalLine)
        {
            CentralDot.IsSelected = true;
            SelectedShape = CentralDot;
        }
    }

    public IShape? SelectedShape { get; private set; }

    private void UpdateCenter()
    {
        var startY = LineShape.StartPixelCoordinates.Y;
        var endY = LineShape.EndPixelCoordinates.Y;
        // The x comes from the start point, which is enough because every update sets both ends to
        // the same x.
        var x = LineShape.StartPixelCoordinates.X;
        CentralDot.PixelCoordinates = new(x, (startY + endY) / 2);
    }

    private void Deselect()
    {
        SelectedShape = null;
        CentralDot.IsSelected = false;
    }
}
