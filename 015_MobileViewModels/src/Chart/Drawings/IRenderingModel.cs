using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// The pixel-space shapes of one drawing as the drawing view renders them. InstanceId equals the
/// UI-thread drawing's DrawingId.
/// </summary>
public interface IRenderingModel
{
    string InstanceId { get; }

    bool IsLocked { get; set; }

    UIThreadDrawingType DrawingType { get; }

    Bounds RenderingBounds { get; }

    Bounds TapBounds { get; }

    /// <summary>
    /// Null when nothing of the drawing is selected.
    /// </summary>
    IShape? SelectedShape { get; }

    void Select(SelectedShape selectedShape);
}
