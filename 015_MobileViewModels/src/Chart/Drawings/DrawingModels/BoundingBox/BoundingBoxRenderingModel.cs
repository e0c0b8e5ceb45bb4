using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;

/// <summary>
/// A and C are opposite corners; B sits at (A.X, C.Y) and D at (C.X, A.Y). The bounds come from
/// A and C whichever way round they lie.
/// </summary>
public abstract class BoundingBoxRenderingModel : IBoundingBoxRenderingModel
{
    protected BoundingBoxRenderingModel(string instanceId, IBoundingBoxFrameShape frameShape,
        IDotShape aDotShape, IDotShape bDotShape, IDotShape cDotShape, IDotShape dDotShape)
    {
        InstanceId = instanceId;
        FrameShape = frameShape;
        ADotShape = aDotShape;
        BDotShape = bDotShape;
        CDotShape = cDotShape;
        DDotShape = dDotShape;
        SetCorners(frameShape.APixelCoordinates, frameShape.CPixelCoordinates);
    }

    /// <summary>
    /// Finished by default, so models of existing drawings are not in placement.
    /// </summary>
    public TwoPointsPlacementState PlacementState { get; set; } = TwoPointsPlacementState.Finished;

    public IBoundingBoxFrameShape FrameShape { get; }
    public IDotShape ADotShape { get; }
    public IDotShape BDotShape { get; }
    public IDotShape CDotShape { get; }
    public IDotShape DDotShape { get; }

    public string InstanceId { get; }
    public bool IsLocked { get; set; }
    public abstract UIThreadDrawingType DrawingType { get; }
    public Bounds RenderingBounds => Boundary;
    public Bounds TapBounds => Boundary;

    public IShape SelectedShape { get; private set; }

    private Bounds Boundary
    {
        get
        {
            var a = ADotShape.PixelCoordinates;
            var c = CDotShape.PixelCoordinates;
            return Bounds.CreateByRectCoordinates(
                a.X <= c.X ? a.X : c.X,
                a.Y <= c.Y ? a.Y : c.Y,
                a.X <= c.X ? c.X : a.X,
                a.Y <= c.Y ? c.Y : a.Y);
        }
    }

    public void SetCorners(PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates)
    {
        ADotShape.PixelCoordinates = aPixelCoordinates;
        BDotShape.PixelCoordinates = new PixelCoordinates(aPixelCoordinates.X, cPixelCoordinates.Y);
        CDotShape.PixelCoordinates = cPixelCoordinates;
        DDotShape.PixelCoordinates = new PixelCoordinates(cPixelCoordinates.X, aPixelCoordinates.Y);
        FrameShape.APixelCoordinates = aPixelCoordinates;
        FrameShape.CPixelCoordinates = cPixelCoordinates;
    }

    /// <summary>
    /// The drawing has handles at the corners and the frame itself; a selection of an edge midpoint
    /// or of the centre (kinds other shapes have), or of another drawing kind, leaves nothing
    /// selected here.
    /// </summary>
    public void Select(SelectedShape selectedShape)
    {
        SelectCorner(GetSelectedCorner(selectedShape));
    }

    /// <summary>
    /// Selects a corner dot or the frame (null: nothing).
    /// </summary>
    public void SelectCorner(RectangleSelectedShape? corner)
    {
        Deselect();

        SelectedShape = corner switch
        {
            RectangleSelectedShape.A => ADotShape,
            RectangleSelectedShape.B => BDotShape,
            RectangleSelectedShape.C => CDotShape,
            RectangleSelectedShape.D => DDotShape,
            RectangleSelectedShape.Frame => FrameShape,
            _ => null
        };

        if (SelectedShape is IDotShape dotShape)
        {
            dotShape.IsSelected = true;
        }
        else if (SelectedShape is IBoundingBoxFrameShape frameShape)
        {
            frameShape.IsSelected = true;
        }
    }

    /// <summary>
    /// The corner a selection of this drawing kind names, or null for any other selection.
    /// </summary>
    protected abstract RectangleSelectedShape? GetSelectedCorner(SelectedShape selectedShape);

    private void Deselect()
    {
        SelectedShape = null;
        ADotShape.IsSelected = false;
        BDotShape.IsSelected = false;
        CDotShape.IsSelected = false;
        DDotShape.IsSelected = false;
        FrameShape.IsSelected = false;
    }
}
