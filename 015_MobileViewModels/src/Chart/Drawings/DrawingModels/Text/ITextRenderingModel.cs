/*
 * Describes a text drawing's rendering model: a frame, nine handle dots, identity, lock and
 * placement state, bounds and selection.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

public interface ITextRenderingModel : IRenderingModel
{
    TwoPointsPlacementState PlacementState { get; set; }
    ITextFrameShape TextFrameShape { get; }
    /// <summary>
    /// Each corner dot A to D has a companion dot with the suffix 1, and O is the ninth dot; the
    /// factory builds exactly this set.
    /// </summary>
    IDotShape ADotShape { get; }
    IDotShape A1DotShape { get; }
    IDotShape BDotShape { get; }
    IDotShape B1DotShape { get; }
    IDotShape CDotShape { get; }
    IDotShape C1DotShape { get; }
    IDotShape DDotShape { get; }
    IDotShape D1DotShape { get; }
    IDotShape ODotShape { get; }
    string InstanceId { get; }
    bool IsLocked { get; set; }
    UIThreadDrawingType DrawingType { get; }
    Bounds RenderingBounds { get; }
    Bounds TapBounds { get; }
    void Select(SelectedShape selectedShape);
    /// <summary>
    /// Not nullable here, unlike the beam model's SelectedShape.
    /// </summary>
    IShape SelectedShape { get; }
}
