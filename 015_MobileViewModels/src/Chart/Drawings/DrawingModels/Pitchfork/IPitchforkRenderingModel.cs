/*
 * Rendering model of a pitchfork, with four dots, a frame, levels, three-step placement state,
 * opacity, locking and selection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;

public interface IPitchforkRenderingModel : IRenderingModel
{
    /// <summary>
    /// The levels array can be replaced as a whole, not only edited in place.
    /// </summary>
    IObliqueLevelRenderingModel[] Levels { get; set; }
    /// <summary>
    /// Three steps, matching the three points A, B and C.
    /// </summary>
    ThreePointsPlacementState PlacementState { get; set; }
    PitchforkType PitchforkType { get; set; }
    IPitchforkFrameShape PitchforkFrameShape { get; }
    IDotShape ADotShape { get; }
    IDotShape BDotShape { get; }
    IDotShape CDotShape { get; }
    /// <summary>
    /// D is a fourth dot.
    /// </summary>
    IDotShape DDotShape { get; }
    int OpacityPercent { get; set; }
    string InstanceId { get; }
    bool IsLocked { get; set; }
    UIThreadDrawingType DrawingType { get; }
    Bounds RenderingBounds { get; }
    Bounds TapBounds { get; }
    void Select(SelectedShape selectedShape);
    IShape? SelectedShape { get; }
}
