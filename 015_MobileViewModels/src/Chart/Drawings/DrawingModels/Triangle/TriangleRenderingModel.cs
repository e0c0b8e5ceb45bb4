/*
 * Holds one frame shape and three dot shapes for a triangle and keeps their corners equal by
 * writing every point change through SetPoints. The dot positions define the bounds used for both
 * rendering and tapping, and these are recomputed on each read. Select keeps at most one of the
 * four shapes selected and exposes it as SelectedShape. PlacementState is read and advanced by the
 * placement strategy while a triangle is being drawn.
 */
using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

/// <summary>
/// The frame and the three corner dots always share the same three points; the bounds are the
/// smallest rectangle around them.
/// </summary>
public sealed class TriangleRenderingModel : ITriangleRenderingModel
{
    public TriangleRenderingModel(string instanceId, ITriangleFrameShape triangleFrameShape,
        IDotShape dotAShape, IDotShape dotBShape, IDotShape dotCShape)
    {
        InstanceId = instanceId;
        TriangleFrameShape = triangleFrameShape;
        DotAShape = dotAShape;
        DotBShape = dotBShape;
        DotCShape = dotCShape;
        // The initial corners are taken from the frame and copied onto the dots, so Boundary,
        // which reads the dots, matches the frame from the start.
        SetPoints(triangleFrameShape.PixelACoordinates, triangleFrameShape.PixelBCoordinates, triangleFrameShape.PixelCCoordinates);
    }

    /// <summary>
    /// Finished by default, so models of existing triangles are not in placement.
    /// </summary>
    public ThreePointsPlacementState PlacementState { get; set; } = ThreePointsPlacementState.Finished;

    public ITriangleFrameShape TriangleFrameShape { get; }
    public IDotShape DotAShape { get; }
    public IDotShape DotBShape { get; }
    public IDotShape DotCShape { get; }

    public string InstanceId { get; }
    /// <summary>
    /// Set from the drawing by the factory when the model is built.
    /// </summary>
    public bool IsLocked { get; set; }
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Triangle;
    public Bounds RenderingBounds => Boundary;
    public Bounds TapBounds => Boundary;

    /// <summary>
    /// Null whenever nothing, or a non-triangle selection, has been selected.
    /// </summary>
    public IShape SelectedShape { get; private set; }

    /// <summary>
    /// Computed from the dots on every access, never cached. Example: a=(10,50), b=(40,20),
    /// c=(25,80) gives min X 10, min Y 20, max X 40, max Y 80.
    /// </summary>
    private Bounds Boundary
    {
        get
        {
            var a = DotAShape.PixelCoordinates;
            var b = DotBShape.PixelCoordinates;
            var c = DotCShape.PixelCoordinates;
            return Bounds.CreateByRectCoordinates(
                Math.Min(a.X, Math.Min(b.X, c.X)),
                Math.Min(a.Y, Math.Min(b.Y, c.Y)),
                Math.Max(a.X, Math.Max(b.X, c.X)),
                Math.Max(a.Y, Math.Max(b.Y, c.Y)));
        }
    }

    /// <summary>
    /// The single place that moves points. It writes the same three values to the dots and the
    /// frame, whereas setting a dot's coordinates directly would leave the frame behind.
    /// </summary>
    public void SetPoints(PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates)
    {
        DotAShape.PixelCoordinates = aPixelCoordinates;
        DotBShape.PixelCoordinates = bPixelCoordinates;
        DotCShape.PixelCoordinates = cPixelCoordinates;
        TriangleFrameShape.PixelACoordinates = aPixelCoordinates;
        TriangleFrameShape.PixelBCoordinates = bPixelCoordinates;
        TriangleFrameShape.PixelCCoordinates = cPixelCoordinates;
    }

    /// <summary>
    /// Deselecting first keeps at most one shape selected; any selection other than a triangle
    /// one only clears the selection.
    /// </summary>
    public void Select(SelectedShape selectedShape)
    {
        // Everything is cleared first, so an earlier selection never stays highlighted next to the
        // new one.
        SelectedShape = null;
        DotAShape.IsSelected = false;
        DotBShape.IsSelected = false;
        DotCShape.IsSelected = false;
        TriangleFrameShape.IsSelected = false;

        // A selection that is not a SelectedTriangle, such as SelectedShape.Nothing, ends here
        // with nothing selected and SelectedShape null.
        if (selectedShape is not SelectedTriangle selectedTriangle)
        {
            return;
        }

        switch (selectedTriangle.Value)
        {
            case TriangleSelectedShape.A:
                DotAShape.IsSelected = true;
                SelectedShape = DotAShape;
                break;
            case TriangleSelectedShape.B:
                DotBShape.IsSelected = true;
                SelectedShape = DotBShape;
                break;
            case TriangleSelectedShape.C:
                DotCShape.IsSelected = true;
                SelectedShape = DotCShape;
                break;
            case TriangleSelectedShape.Frame:
                TriangleFrameShape.IsSelected = true;
                SelectedShape = TriangleFrameShape;
                break;
            default:
                // Reached only for an unknown TriangleSelectedShape value, after all shapes have
                // already been deselected.
                throw new ArgumentOutOfRangeException();
        }
    }
}
