/*
 * Rendering model of a horizontal line: a line shape and a central dot, with bounds for drawing
 * and for taps.
 */
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;

public interface IHorizontalLineRenderingModel : IRenderingModel
{
    /// <summary>
    /// A one-point state, since only one gesture places the line.
    /// </summary>
    OnePointPlacementState PlacementState { get; set; }
    string InstanceId { get; }
    bool IsLocked { get; set; }
    UIThreadDrawingType DrawingType { get; }
    Bounds RenderingBounds { get; }
    Bounds TapBounds { get; }
    IDotShape CentralDot { get; }
    ILineShape LineShape { get; }
    /// <summary>
    /// Sets the line's left and right ends and its height in one call.
    /// </summary>
    void UpdateCoordinates(double left, double right, double y);
    /// <summary>
    /// Changes only the height and keeps the ends.
    /// </summary>
    void UpdateY(double newY);
    void Select(SelectedShape selectedShape);
    IShape? SelectedShape { get; }
}
