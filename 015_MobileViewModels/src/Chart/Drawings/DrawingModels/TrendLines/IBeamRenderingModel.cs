/*
 * Describes a beam's rendering model: a three-point line, an angle text shape, identity, lock and
 * placement state, bounds and selection.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IBeamRenderingModel : IRenderingModel
{
    string InstanceId { get; }
    bool IsLocked { get; set; }
    ITextShape TextShape { get; }
    UIThreadDrawingType DrawingType { get; }
    Bounds RenderingBounds { get; }
    Bounds TapBounds { get; }
    IThreePointsLineModel LineModel { get; }
    TwoPointsPlacementState PlacementState { get; set; }
    void Select(SelectedShape selectedShape);
    /// <summary>
    /// Nullable, so code that reads it must handle the case where nothing is selected.
    /// </summary>
    IShape? SelectedShape { get; }
}
