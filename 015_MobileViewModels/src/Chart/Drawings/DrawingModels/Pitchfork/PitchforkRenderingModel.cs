/*
 * Holds the shapes of a pitchfork drawing: a frame shape, four dots A to D, and an array of level
 * models. It only stores what the factory and the coordinate service give it; its bounds come from
 * the frame shape. Select first clears all five selectable shapes, then marks at most one
 * according to the PitchforkSelectedShape value.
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

public sealed class PitchforkRenderingModel : IPitchforkRenderingModel
{
    public PitchforkRenderingModel(
        string instanceId,
        PitchforkType pitchforkType,
        IPitchforkFrameShape pitchforkFrameShape,
        IDotShape aDotShape,
        IDotShape bDotShape,
        IDotShape cDotShape,
        IDotShape dDotShape)
    {
        InstanceId = instanceId;
        PitchforkType = pitchforkType;
        PitchforkFrameShape = pitchforkFrameShape;
        ADotShape = aDotShape;
        BDotShape = bDotShape;
        CDotShape = cDotShape;
        DDotShape = dDotShape;
    }

    /// <summary>
    /// Defaults to an empty array so readers can iterate before any levels are assigned.
    /// </summary>
    public IObliqueLevelRenderingModel[] Levels { get; set; } = Array.Empty<IObliqueLevelRenderingModel>();
    /// <summary>
    /// Starts as Finished unless placement code sets another state.
    /// </summary>
    public ThreePointsPlacementState PlacementState { get; set; } = ThreePointsPlacementState.Finished;
    
    private Bounds Boundary => PitchforkFrameShape.Boundary;

    /// <summary>
    /// Settable; SetPixelCoordinatesForPitchforkShapesService reads it to choose how X is
    /// calculated and whether the AB line is drawn.
    /// </summary>
    public PitchforkType PitchforkType { get; set; }
    public IPitchforkFrameShape PitchforkFrameShape { get; }
    public IDotShape ADotShape { get; }
    public IDotShape BDotShape { get; }
    public IDotShape CDotShape { get; }
    public IDotShape DDotShape { get; }
    public int OpacityPercent { get; set; }
    public string InstanceId { get; }
    public bool IsLocked { get; set; }
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Pitchfork;
    /// <summary>
    /// Rendering and tap bounds both equal the frame's boundary.
    /// </summary>
    public Bounds RenderingBounds => Boundary;
    public Bounds TapBounds => Boundary;

    public void Select(SelectedShape selectedShape)
    {
        Deselect();

        // A selection for another drawing type leaves every shape deselected.
        if (selectedShape is not SelectedPitchfork selectedPitchfork) return;

        switch (selectedPitchfork.Value)
        {
            case PitchforkSelectedShape.ADot:
                ADotShape.IsSelected = true;
                SelectedShape = ADotShape;
                break;
            case PitchforkSelectedShape.BDot:
                BDotShape.IsSelected = true;
                SelectedShape = BDotShape;
                break;
            case PitchforkSelectedShape.CDot:
                CDotShape.IsSelected = true;
                SelectedShape = CDotShape;
                break;
            case PitchforkSelectedShape.DDot:
                DDotShape.IsSelected = true;
                SelectedShape = DDotShape;
                break;
            case PitchforkSelectedShape.FrameShape:
                PitchforkFrameShape.IsSelected = true;
                SelectedShape = PitchforkFrameShape;
                break;
            default:
                // An unknown value throws after Deselect has already run, so the model is left
                // with nothing selected.
                throw new ArgumentOutOfRangeException();
        }
    }

    public IShape? SelectedShape { get; private set; }

    private void Deselect()
    {
        // Levels are not part of selection and are not touched.
        SelectedShape = null;
        ADotShape.IsSelected = false;
        BDotShape.IsSelected = false;
        CDotShape.IsSelected = false;
        DDotShape.IsSelected = false;
        PitchforkFrameShape.IsSelected = false;
    }
}
